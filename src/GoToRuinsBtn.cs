/*
 * Map button for the ruins. A click while unselected shows objMe, starts the outline color tween,
 * clears the selection on the five other destination buttons and may warn about the night. A click
 * while selected sets mapState to RUINS and enters the map through GoToBaseBtn.OnClick. The static
 * instance fields of all six buttons must be set by Awake before any click arrives.
 */
using UnityEngine;

public class GoToRuinsBtn : GoToBaseBtn 
{
    public static GoToRuinsBtn instance;

    public GameObject objBossMark;
    public GameObject objMe;

    public UISprite spOut;
    private Color initOutColor;

    public UILabel lbTextName;
    public UILabel[] lbTextNameArr;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["ruins"];
        for (int i = 0; i < lbTextNameArr.Length; i++)
        {
            lbTextNameArr[i].text = LocalData.languagePack.commonDic["battle"];
        }
    }

    void Awake()
    {
        instance = this;
        // Kept for SetFocus(false), because a stopped TweenColor leaves the outline at whatever
        // color it had reached.
        initOutColor = spOut.color;
    }

    public void Reset()
    {
        // Returns the button to its unselected state with the boss mark hidden; BossAppear turns
        // the mark on again.
        objBossMark.SetActive(false);
        SetFocus(false);
    }

    public void SetFocus(bool able)
    {
        objMe.SetActive(able);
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
            // base.OnClick reads mapState for the exploration count and the guide, so this
            // assignment has to come first.
            ShareInternalDataManager.instance.mapState = MAP_STATE.RUINS;

                base.OnClick();

                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);                
        }
        else
        {
            SetFocus(true);
            GoToSwampBtn.instance.SetFocus(false);
            GoToWastelandBtn.instance.SetFocus(false);
            GoToForestBtn.instance.SetFocus(false);
            GoToCaveBtn.instance.SetFocus(false);
            GoToRolandBtn.instance.SetFocus(false);

            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);

            // Both conditions must hold, no active slot and night time, for the caution dialog to
            // open.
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
