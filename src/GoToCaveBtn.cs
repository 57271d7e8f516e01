/*
 * Map button for the cave. The first click selects it, unselects the five other destination
 * buttons through their static instances and may show a warning. A click while it is selected,
 * with objMe active, sets mapState to CAVE and enters through GoToBaseBtn.OnClick. Every
 * destination button must have run Awake before any click, because the select step uses each other
 * instance.
 */
using UnityEngine;

public class GoToCaveBtn : GoToBaseBtn 
{
    public static GoToCaveBtn instance;

    public GameObject objBossMark;
    public GameObject objMe;

    public UISprite spOut;
    private Color initOutColor;

    public UILabel lbTextName;
    public UILabel[] lbTextNameArr;

    void Start()
    {
        lbTextName.text = LocalData.languagePack.commonDic["cave"];    
        for (int i = 0; i < lbTextNameArr.Length; i++)
        {
            lbTextNameArr[i].text = LocalData.languagePack.commonDic["battle"];
        }
    }

    void Awake()
    {
        instance = this;
        // Saved so that SetFocus(false) can put the outline back after its TweenColor stops at
        // whatever color it had reached.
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
            // Set before base.OnClick, which reads mapState for the exploration count and for the
            // guide.
            ShareInternalDataManager.instance.mapState = MAP_STATE.CAVE;

                base.OnClick();

                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        }
        else
        {
            SetFocus(true);
            GoToSwampBtn.instance.SetFocus(false);
            GoToWastelandBtn.instance.SetFocus(false);
            GoToForestBtn.instance.SetFocus(false);
            GoToRuinsBtn.instance.SetFocus(false);
            GoToRolandBtn.instance.SetFocus(false);

            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);

            // The warning shows only when there is no active slot and AutoTorchOn returns false.
            // AutoTorchOn is not called at all if a slot is active.
            if(LocalData.activeSlot == null)
            {
                if (!GameManager.instance.AutoTorchOn())
                {
                    DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["caution"], LocalData.languagePack.confirmPanalDic["go_to_cave_caution"], false);
                }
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
