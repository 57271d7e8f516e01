/*
 * Map button for the swamp. The first click selects it, turning on objMe and the outline color
 * tween, and unselects the other five destination buttons through their static instances. A click
 * while it is already selected sets mapState to SWAMP and enters through GoToBaseBtn.OnClick. Each
 * of the other buttons must have run Awake, which fills its instance field, before this button is
 * clicked.
 */
using UnityEngine;

public class GoToSwampBtn : GoToBaseBtn 
{
    public static GoToSwampBtn instance;

    public GameObject objBossMark;
    public GameObject objMe;

    public UISprite spOut;
    private Color initOutColor;

    public UILabel lbTextName;
    public UILabel[] lbTextNameArr;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["swamp"];
        for (int i = 0; i < lbTextNameArr.Length; i++)
        {
            lbTextNameArr[i].text = LocalData.languagePack.commonDic["battle"];
        }
    }

    void Awake()
    {
        instance = this;
        // Saved so the outline color can be reset after the TweenColor is disabled mid-animation.
        initOutColor = spOut.color;
    }


    public void Reset()
    {
        objBossMark.SetActive(false);
        SetFocus(false);
    }

    public void SetFocus(bool able)
    {
        objMe.SetActive(able);
        // The color tween runs only while selected; disabling it stops the outline at its current
        // color, hence the reset below.
        spOut.gameObject.GetComponent<TweenColor>().enabled = able;

        if (!able)
        {
            spOut.color = initOutColor;
        }
    }

    public void BossAppear()
    {
        base.BossAppear(objBossMark);
    }
    
    public void OnClick()
    {
        if (objMe.activeSelf)
        {
            GameManager.instance.RobbyBtnOverlapController(true);
            // Set first because base.OnClick uses mapState to update the exploration count and to
            // set the guide.
            ShareInternalDataManager.instance.mapState = MAP_STATE.SWAMP;

                base.OnClick();

                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        }
        else
        {
            SetFocus(true);
            GoToWastelandBtn.instance.SetFocus(false);
            GoToForestBtn.instance.SetFocus(false);
            GoToCaveBtn.instance.SetFocus(false);
            GoToRuinsBtn.instance.SetFocus(false);
            GoToRolandBtn.instance.SetFocus(false);

            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);

            // Shows the night caution only when there is no active slot and the season is in night
            // time.
            if (LocalData.activeSlot == null && LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME)
            {
                DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_click_explore"], false);
            }
        }
    }

    public new void Activate()
    {
        base.Activate();
    }

    public new void Deactivate()
    {
        base.Deactivate();
    }
}
