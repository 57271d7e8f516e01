/*
 * Map button for the forest. A click while objMe is hidden selects this button, unselects the five
 * other destination buttons through their static instances and may warn about the night. A click
 * while it is selected sets mapState to FOREST and enters the map through GoToBaseBtn.OnClick. The
 * other buttons' instance fields must be set by their Awake before any click.
 */
using UnityEngine;

public class GoToForestBtn : GoToBaseBtn 
{
    public static GoToForestBtn instance;

    public GameObject objBossMark;
    public GameObject objMe;

    public UISprite spOut;
    private Color initOutColor;

    public UILabel lbTextName;
    public UILabel[] lbTextNameArr;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["forest"];
        for (int i = 0; i < lbTextNameArr.Length; i++)
        {
            lbTextNameArr[i].text = LocalData.languagePack.commonDic["battle"];
        }
    }

    void Awake()
    {
        instance = this;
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
        // Turning the TweenColor off freezes the outline at its current color, so the unselect
        // path restores the color saved in Awake.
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
            // This must come before base.OnClick, which reads mapState to count the exploration
            // and to set the guide.
            ShareInternalDataManager.instance.mapState = MAP_STATE.FOREST;

                base.OnClick();

                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        }
        else
        {
            SetFocus(true);
            GoToSwampBtn.instance.SetFocus(false);
            GoToWastelandBtn.instance.SetFocus(false);
            GoToCaveBtn.instance.SetFocus(false);
            GoToRuinsBtn.instance.SetFocus(false);
            GoToRolandBtn.instance.SetFocus(false);

            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);

            // Warns only when there is no active slot and the current season is in night time; the
            // selection holds either way.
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
