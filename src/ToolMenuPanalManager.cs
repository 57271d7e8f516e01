/*
 * Drives a popup menu of tool actions shown beside a tool slot, plus the set of tool slot buttons
 * in the UI. In fills the menu according to the tool type. BASE shows one make button per menu
 * slot. NONE returns after base.In with the menu unchanged. Any other type shows upgrade, take and
 * remove buttons for the tool at ToolMenuPopPanalManager's clicked index. The visible buttons then
 * tween from the menu origin into a centred vertical column set off to the left or right. The
 * other methods place slot buttons over 3D positions, fade them, toggle colliders and look them up
 * by btnIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class ToolMenuPanalManager : DefaultPanal
{
    public static ToolMenuPanalManager instance;

    public Transform            tfMenuRoot;
    public GameObject[]         objToolMenuBtnArr;
    public GameObject[]         objToolBtnArr;

    public Camera cam3d;
    public Camera camUI;

    public BoxCollider[]       collArr;

    private List<Vector3> initPosBtnList = new List<Vector3>();
    /// <summary>
    /// Spacing between menu buttons, used both for the vertical step and for the sideways offset
    /// from the menu origin.
    /// </summary>
    private float gab = 300f;
    private bool isLeft;
    private TOOL_TYPE toolType;

    #region Init
    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    #endregion

    public void Reset()
    {
        for(int a = 0; a < objToolBtnArr.Length; a++)
        {
            objToolBtnArr[a].GetComponent<ToolBtn>().Reset();
        }
    }

    public void In(TOOL_TYPE toolType, bool isLeft)
    {
        base.In();

        int menuListCount = 0;

        this.toolType = toolType;
        this.isLeft   = isLeft;

        switch (toolType)
        {
            case TOOL_TYPE.BASE:
                menuListCount = objToolMenuBtnArr.Length;
                for (int a = 0; a < menuListCount; a++)
                {
                    objToolMenuBtnArr[a].GetComponent<ToolMenuBtn>().SetAble(true);
                    // Slot a is cast to TOOL_TYPE, so button a makes the tool whose enum value
                    // equals a, using the sprite "tool_" plus the lowercased enum name.
                    objToolMenuBtnArr[a].GetComponent<ToolMenuBtn>().SetImg("tool_" + ((TOOL_TYPE)a).ToString().ToLower(), (TOOL_TYPE)a, TOOL_MENU_TYPE.MAKE);
                }
                break;
            case TOOL_TYPE.NONE:
                return;
            default:
                ToolData tmpToolData = ToolsManager.instance.GetToolData(ToolMenuPopPanalManager.instance.clickedToolBtnIndex);
                ToolUpgradeData matchedToolUpgradeData = LocalData.toolUpgradeDataList.Find(value => value.toolType == tmpToolData.toolType);

                bool isUpgradeAble = true;
                // Upgrading is disabled once the tier reaches Count - 2; with five upgrade
                // entries, tiers 3 and above cannot upgrade.
                if(tmpToolData.tier >= matchedToolUpgradeData.upgradeData.Count - 2)
                {
                    isUpgradeAble = false;
                }

                objToolMenuBtnArr[0].GetComponent<ToolMenuBtn>().SetAble(isUpgradeAble);
                objToolMenuBtnArr[0].GetComponent<ToolMenuBtn>().SetImg("tool_upgrade", toolType, TOOL_MENU_TYPE.UPGRADE);
                objToolMenuBtnArr[1].GetComponent<ToolMenuBtn>().SetImg("tool_collect", toolType, TOOL_MENU_TYPE.TAKE);
                objToolMenuBtnArr[2].GetComponent<ToolMenuBtn>().SetImg("tool_" + toolType.ToString().ToLower(), toolType, TOOL_MENU_TYPE.REMOVE);
                menuListCount = 3;
                break;
        }

        Vector3 home;

        float half = gab / 2;
        // Top y of a column centred on zero: with 3 buttons, half = 150 and tmpPos = 300, giving y
        // values 300, 0 and -300.
        float tmpPos = half * (menuListCount - 1);

        // Hiding every button first keeps buttons from an earlier, longer menu from staying
        // visible.
        for (int a = 0; a < objToolMenuBtnArr.Length; a++ )
        {
            objToolMenuBtnArr[a].SetActive(false);
        }

        for (int a = 0; a < menuListCount; a++) 
        {
            objToolMenuBtnArr[a].SetActive(true);
            objToolMenuBtnArr[a].transform.localPosition = Vector3.zero;
            objToolMenuBtnArr[a].transform.localScale = Vector3.zero;

            home = objToolMenuBtnArr[0].transform.localPosition;
            // The column sits gab units to the left or the right of the menu origin, depending on
            // the side passed to In.
            if (this.isLeft == true)
                home.x -= gab;
            else
                home.x += gab;

            home.y = tmpPos - (gab * a);
            // Each button grows from zero scale at the origin to full size at its slot over 0.2
            // seconds, with this object's name as the tween id.
            HOTween.To(objToolMenuBtnArr[a].transform, 0.2f, new TweenParms().Prop("localPosition", home).Prop("localScale", Vector3.one).Ease(EaseType.EaseOutSine).Id(name));
        }
    }
    public override void Out()
    {
        base.Out();
    }

    #region aNewTowerUI function
    public void RepositionBtns(List<Vector3> posList)
    {
        Vector3 home = Vector3.zero;

        for (int a = 0; a < posList.Count; a++)
        {
            // The 3D point is converted to a UI-camera position, then raised 100 local units and
            // flattened to z = 0; posList must not hold more items than objToolBtnArr.
            home = SharedFuncManager.instance.ThreeD_CamToTwoD_CamConverter(cam3d, camUI, posList[a]);

            objToolBtnArr[a].transform.position = home;

            home = objToolBtnArr[a].transform.localPosition;
            home.y += 100f;
            home.z = 0;

            objToolBtnArr[a].transform.localPosition = home;
        }
    }

    public void SetActiveAllBtn(bool value)
    {
        for (int a = 0; a < objToolBtnArr.Length; a++)
        {
            objToolBtnArr[a].SetActive(value);
        }
    }

    public void RepositionMeun(Vector3 localPosition)
    {
        tfMenuRoot.localPosition = localPosition;
    }

    public void DeactiveAllToolBtn()
    {
        for (int a = 0; a < objToolBtnArr.Length; a++)
        {
            TweenAlpha.Begin(objToolBtnArr[a], 0.25f, 0f, 0f);
        }
    }

    public void ActiveAllToolBtn()
    {
        for (int a = 0; a < objToolBtnArr.Length; a++)
        {
            // Alpha is reset to 0 first, so the fade-in always starts from fully transparent.
            objToolBtnArr[a].GetComponent<UISprite>().alpha = 0f;
            TweenAlpha.Begin(objToolBtnArr[a], 0.25f, 1f, 0f);
        }
    }

    public void SetColliderAll(bool value)
    {
        for (int a = 0; a < collArr.Length; a++)
        {
            collArr[a].enabled = value;  
        }
    }

    public void UpdateToolBtn(int btnIndex, TOOL_TYPE toolType, bool isCheck = true)
    {
        objToolBtnArr[btnIndex].GetComponent<ToolBtn>().Setted(isCheck, toolType);
    }

    public GameObject GetToolBtn(int toolBtnIndex)
    {
        for (int a = 0; a < objToolBtnArr.Length; a++)
        {
            // Buttons are matched by their ToolBtn.btnIndex rather than by array position; null is
            // returned when none match.
            if (toolBtnIndex == objToolBtnArr[a].GetComponent<ToolBtn>().btnIndex)
                return objToolBtnArr[a];
        }
        return null;
    }
    #endregion
}
