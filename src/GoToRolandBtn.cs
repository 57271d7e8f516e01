/*
 * Map button for Roland. The first click selects it, unselects the swamp, wasteland, forest, cave
 * and ruins buttons, and may warn. A second click, made while objMe is active, sets mapState to
 * ROLAND and enters through the base OnClick. Because the select step calls every other button's
 * static instance, all six buttons must exist and have run Awake before the player clicks.
 */
using UnityEngine;

public class GoToRolandBtn : GoToBaseBtn 
{
    public static GoToRolandBtn instance;

    public GameObject objBossMark;
    public GameObject objMe;

    public UISprite spOut;
    private Color initOutColor;

    public UILabel lbTextName;
    public UILabel[] lbTextNameArr;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["roland"];
        for (int i = 0; i < lbTextNameArr.Length; i++)
        {
            lbTextNameArr[i].text = LocalData.languagePack.commonDic["battle"];
        }
    }

    void Awake()
    {
        instance = this;
        // The starting outline color, which SetFocus(false) restores once the color tween is
        // switched off.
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
            // mapState has to be ROLAND before base.OnClick runs, since that method counts the
            // exploration and picks the guide from it.
            ShareInternalDataManager.instance.mapState = MAP_STATE.ROLAND;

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
            GoToRuinsBtn.instance.SetFocus(false);

            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);

            // The night caution appears only with no active slot during night time; otherwise
            // selecting is silent apart from the sound.
            if (LocalData.activeSlot == null && LocalData.curSeasonData.dayState == DAY_STATE.NIGHT_TIME)
            {
                DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["night_caution_click_explore"], false);
            }
        }
    }

    /// <summary>
    /// Hides the virtual base method without adding anything, so the 0.5-second fade-in is the same
    /// through either type.
    /// </summary>
    public new void Activate()
    {
        base.Activate();
    }

    public new void Deactivate()
    {
        base.Deactivate();
    }
}
