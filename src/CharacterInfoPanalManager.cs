/*
 * Shows the current character's stats and active buffs, and picks a color for each stat label to
 * mark whether it is raised, lowered, both or neither. UpdateInfo recomputes the stat texts from
 * the character's base values plus the buff amounts in LocalData.buffDataList, and resets every
 * label to white. In then lays out the buff icons and sets the up/down flags from
 * LocalData.curBuffList, and UpdateTextColor turns those flags into colors. The flag arrays are
 * shared with CureDebuff and CalculateStateAndUpdateTextColor, which change them between openings.
 * In and Out also hand the guide panel and the GemDepthController depth back and forth.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterInfoPanalManager : DefaultPanal {
    public static CharacterInfoPanalManager instance;

    /// <summary>
    /// Stat rows found under tfInfo; filled in Awake and not read elsewhere in this class.
    /// </summary>
    private List<GameObject> objInfoChildList = new List<GameObject>();
    /// <summary>
    /// Buff icon slots, one per child of tfBuffInfo, in child order. In fills them in the same
    /// order as LocalData.curBuffList.
    /// </summary>
    private List<GameObject> objBuffInfoChildList = new List<GameObject>();
    public Transform tfInfo;
    public Transform tfBuffInfo;

    /// <summary>
    /// Highlight marker that SetInfo moves next to the chosen stat label; InfoFocus shows or hides
    /// it.
    /// </summary>
    public GameObject objFocus;

    public UILabel lbCharacterName;
    public UILabel lbInfo;

    public UILabel lbDmg;
    [HideInInspector]
    public bool[] dmgCheck = new bool[2];
    public UILabel lbDf;
    [HideInInspector]
    public bool[] dfCheck = new bool[2];
    public UILabel lbCrit;
    [HideInInspector]
    public bool[] critCheck = new bool[2];
    public UILabel lbLuck;
    [HideInInspector]
    public bool[] luckCheck = new bool[2];
    public UILabel lbAcc;
    [HideInInspector]
    public bool[] accCheck = new bool[2];
    public UILabel lbEvade;
    [HideInInspector]
    public bool[] evadeCheck = new bool[2];

    /// <summary>
    /// Horizontal spacing, in local units, between neighbouring buff icons in one row.
    /// </summary>
    private readonly int buffInfoInterval = 150;

    /// <summary>
    /// Stores the singleton and caches the child slots before any In call, so In can index
    /// objBuffInfoChildList. Buff slots start hidden and the focus marker starts off.
    /// </summary>
    void Awake ()
    {
        instance = this;

        for(int i = 0; i < tfInfo.childCount; i++)
        {
            objInfoChildList.Add(tfInfo.GetChild(i).gameObject);
        }

        for(int i = 0; i < tfBuffInfo.childCount; i++)
        {
            objBuffInfoChildList.Add(tfBuffInfo.GetChild(i).gameObject);
            tfBuffInfo.GetChild(i).gameObject.SetActive(false);
        }

        InfoFocus(false);
    }

    void Start ()
    {
        // The hint text shown while no stat or buff is selected; Out puts it back.
        lbInfo.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["info_click"];
    }

    /// <summary>
    /// Undoes what In did: restores the hint text and hides both kinds of highlight. In game it
    /// shows the guide panel again, which In hid. It also switches the gem depth back to max,
    /// paired with SetMinDepth in In.
    /// </summary>
    public override void Out()
    {
        base.Out();

        lbInfo.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["info_click"];
        InfoFocus(false);

        ReleaseAllBuffInfoFocus();

        if(ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME)
            GuidePanalManager.instance.In();

        MonoSingleton<GemDepthController>.instance.SetMaxDepth();
    }

    /// <summary>
    /// Clears only the "lowered" flag (index 0) for the given debuff kind; the "raised" flag is
    /// left alone. Up kinds and other values fall through the switch with no effect. Colors are not
    /// refreshed here; that waits for the next UpdateTextColor call.
    /// </summary>
    public void CureDebuff(BUFF_KIND buff)
    {
        switch(buff)
        {
            case BUFF_KIND.BUFF_DMG_DOWN:
                dmgCheck[0] = false;
                break;
            case BUFF_KIND.BUFF_DF_DOWN:
                dfCheck[0] = false;
                break;
            case BUFF_KIND.BUFF_CRIT_DOWN:
                critCheck[0] = false;
                break;
            case BUFF_KIND.BUFF_LUCK_DOWN:
                luckCheck[0] = false;
                break;
            case BUFF_KIND.BUFF_ACC_DOWN:
                accCheck[0] = false;
                break;
            case BUFF_KIND.BUFF_EVADE_DOWN:
                evadeCheck[0] = false;
                break;
        }
    }

    /// <summary>
    /// The order matters. UpdateInfo first writes the numbers and resets all colors to white, then
    /// the flags are raised from the buff list, and UpdateTextColor colors the labels last. If
    /// UpdateTextColor ran before UpdateInfo, the white reset would wipe the colors out.
    /// </summary>
    public override void In()
    {
        base.In();

        UpdateInfo();

        if (ShareInternalDataManager.instance.gameState == GAME_STATE.IN_GAME)
            GuidePanalManager.instance.Out();

        lbCharacterName.text = LocalData.curMyCharacterData.dpName;

        // Hides every slot first, so slots left over from a longer earlier buff list do not stay
        // visible.
        objBuffInfoChildList.ForEach(value => value.SetActive(false));

        // An equipped body slot with id 51 marks evade as lowered, even when no evade buff is in
        // the list.
        if(LocalData.BodySlot != null && LocalData.BodySlot.id == 51)
        {
            evadeCheck[0] = true;
        }

        // Slot i shows buff i. The loop only sets flags and never clears them, so flags raised on
        // an earlier opening stay set unless CureDebuff or CalculateStateAndUpdateTextColor clear
        // them.
        for(int i = 0; i < LocalData.curBuffList.Count; i++)
        {
            objBuffInfoChildList[i].GetComponent<InfoBuff>().SetBuff(LocalData.curBuffList[i]);
            objBuffInfoChildList[i].SetActive(true);

            // Icons 0 to 8 form the first row at y = 0. From index 9 on they start a second row
            // 130 units lower, with x restarting at 0. For example, i = 4 gives (600, 0) and i =
            // 10 gives (150, -130).
            if(i > 8)
            {
                objBuffInfoChildList[i].transform.localPosition = new Vector3(buffInfoInterval * (i - 9), -130f, 0f);
            }
            else
            {
                objBuffInfoChildList[i].transform.localPosition = new Vector3(buffInfoInterval * i, 0f, 0f);
            }

            switch(LocalData.curBuffList[i].kind)
            {
                case BUFF_KIND.BUFF_DMG_DOWN:
                    dmgCheck[0] = true;
                    break;
                case BUFF_KIND.BUFF_DF_DOWN:
                    dfCheck[0] = true;
                    break;
                case BUFF_KIND.BUFF_CRIT_DOWN:
                    critCheck[0] = true;
                    break;
                case BUFF_KIND.BUFF_LUCK_DOWN:
                    luckCheck[0] = true;
                    break;
                case BUFF_KIND.BUFF_ACC_DOWN:
                    accCheck[0] = true;
                    break;
                case BUFF_KIND.BUFF_EVADE_DOWN:
                    evadeCheck[0] = true;
                    break;

                case BUFF_KIND.BUFF_DMG_UP:
                    dmgCheck[1] = true;
                    break;
                case BUFF_KIND.BUFF_DF_UP:
                    dfCheck[1] = true;
                    break;
                case BUFF_KIND.BUFF_CRIT_UP:
                    critCheck[1] = true;
                    break;
                case BUFF_KIND.BUFF_LUCK_UP:
                    luckCheck[1] = true;
                    break;
                case BUFF_KIND.BUFF_ACC_UP:
                    accCheck[1] = true;
                    break;
                case BUFF_KIND.BUFF_EVADE_UP:
                    evadeCheck[1] = true;
                    break;
            }            
        }

        UpdateTextColor();

        MonoSingleton<GemDepthController>.instance.SetMinDepth();
    }

    /// <summary>
    /// Sets flags from the hero's added values rather than from the buff list. A positive value
    /// raises the up flag, a negative one the down flag, and zero clears both. Goes through the
    /// static instance.
    /// </summary>
    public void CalculateStateAndUpdateTextColor()
    {
        if(LocalData.curMyCharacterData.addedDmg[0] > 0f || LocalData.curMyCharacterData.addedDmg[1] > 0f)
        {
            instance.dmgCheck[1] = true;
        }
        else if(LocalData.curMyCharacterData.addedDmg[0] < 0f || LocalData.curMyCharacterData.addedDmg[1] < 0f)
        {
            instance.dmgCheck[0] = true;
        }
        else
        {
            instance.dmgCheck[0] = instance.dmgCheck[1] = false;
        }

        if(LocalData.curMyCharacterData.addedDf > 0f)
        {
            instance.dfCheck[1] = true;
        }
        else if(LocalData.curMyCharacterData.addedDf < 0f)
        {
            instance.dfCheck[0] = true;
        }
        else
        {
            instance.dfCheck[0] = instance.dfCheck[1] = false;
        }

        if(LocalData.curMyCharacterData.addCrit > 0)
        {
            instance.critCheck[1] = true;
        }
        else if(LocalData.curMyCharacterData.addCrit < 0)
        {
            instance.critCheck[0] = true;
        }
        else
        {
            instance.critCheck[0] = instance.critCheck[1] = false;
        }

        if(LocalData.curMyCharacterData.addLuck > 0)
        {
            instance.luckCheck[1] = true;
        }
        else if(LocalData.curMyCharacterData.addLuck < 0)
        {
            instance.luckCheck[0] = true;
        }
        else
        {
            instance.luckCheck[0] = instance.luckCheck[1] = false;
        }

        if(LocalData.curMyCharacterData.addAcc > 0)
        {
            instance.accCheck[1] = true;
        }
        else if(LocalData.curMyCharacterData.addAcc < 0)
        {
            instance.accCheck[0] = true;
        }
        else
        {
            instance.accCheck[0] = instance.accCheck[1] = false;
        }

        if(LocalData.curMyCharacterData.addEvade > 0)
        {
            instance.evadeCheck[1] = true;
        }
        else if(LocalData.curMyCharacterData.addEvade < 0)
        {
            instance.evadeCheck[0] = true;
        }
        else
        {
            instance.evadeCheck[0] = instance.evadeCheck[1] = false;
        }

        UpdateTextColor();
    }

    /// <summary>
    /// Each label gets exactly one color, because the four blocks test the four mutually exclusive
    /// flag combinations: neither flag gives white, raised only gives green, lowered only gives
    /// red, and both give yellow. For example, dfCheck = {true, false} makes lbDf red.
    /// </summary>
    private void UpdateTextColor()
    {
        //¹é»ö

        if(dmgCheck[0] == false && dmgCheck[1] == false)
			lbDmg.color = Color.white;

		if(dfCheck[0] == false && dfCheck[1] == false)
			lbDf.color = Color.white;

		if(critCheck[0] == false && critCheck[1] == false)
			lbCrit.color = Color.white;

		if(luckCheck[0] == false && luckCheck[1] == false)
			lbLuck.color = Color.white;

		if(accCheck[0] == false && accCheck[1] == false)
			lbAcc.color = Color.white;

		if(evadeCheck[0] == false && evadeCheck[1] == false)
			lbEvade.color = Color.white;

        //³ì»ö

        if(dmgCheck[0] == false && dmgCheck[1] == true)
			lbDmg.color = Color.green;

		if(dfCheck[0] == false && dfCheck[1] == true)
			lbDf.color = Color.green;

		if(critCheck[0] == false && critCheck[1] == true)
			lbCrit.color = Color.green;

		if(luckCheck[0] == false && luckCheck[1] == true)
			lbLuck.color = Color.green;

		if(accCheck[0] == false && accCheck[1] == true)
			lbAcc.color = Color.green;

		if(evadeCheck[0] == false && evadeCheck[1] == true)
			lbEvade.color = Color.green;

        //»¡°­»ö
        
        if(dmgCheck[0] == true && dmgCheck[1] == false)
			lbDmg.color = Color.red;

		if(dfCheck[0] == true && dfCheck[1] == false)
			lbDf.color = Color.red;

		if(critCheck[0] == true && critCheck[1] == false)
			lbCrit.color = Color.red;

		if(luckCheck[0] == true && luckCheck[1] == false)
			lbLuck.color = Color.red;

		if(accCheck[0] == true && accCheck[1] == false)
			lbAcc.color = Color.red;

		if(evadeCheck[0] == true && evadeCheck[1] == false)
			lbEvade.color = Color.red;

        //³ë¶õ»ö
        
        if(dmgCheck[0] == true && dmgCheck[1] == true)
			lbDmg.color = Color.yellow;

		if(dfCheck[0] == true && dfCheck[1] == true)
			lbDf.color = Color.yellow;

		if(critCheck[0] == true && critCheck[1] == true)
			lbCrit.color = Color.yellow;

		if(luckCheck[0] == true && luckCheck[1] == true)
			lbLuck.color = Color.yellow;

		if(accCheck[0] == true && accCheck[1] == true)
			lbAcc.color = Color.yellow;

		if(evadeCheck[0] == true && evadeCheck[1] == true)
			lbEvade.color = Color.yellow;	
    }

    /// <summary>
    /// Only toggles the marker's visibility; its position and parent are set by SetInfo.
    /// </summary>
    public void InfoFocus(bool able)
    {
        objFocus.SetActive(able);
    }

    /// <summary>
    /// Shows the localized description for the stat, looked up by the enum's name. The marker is
    /// then moved under the parent of that stat's label. A state not listed in the switch leaves
    /// the marker under its previous parent.
    /// </summary>
    public void SetInfo(CHARACTER_STATE_INFO state)
    {
        lbInfo.gameObject.SetActive(true);

        lbInfo.text = LocalData.languagePack.characterStateInfoDic[state.ToString()];

        switch(state)
        {
            case CHARACTER_STATE_INFO.DMG:
                objFocus.transform.parent = lbDmg.transform.parent;
                break;
            case CHARACTER_STATE_INFO.DF:
                objFocus.transform.parent = lbDf.transform.parent;
                break;
            case CHARACTER_STATE_INFO.CRIT:
                objFocus.transform.parent = lbCrit.transform.parent;
                break;
            case CHARACTER_STATE_INFO.LUCK:
                objFocus.transform.parent = lbLuck.transform.parent;
                break;
            case CHARACTER_STATE_INFO.ACC:
                objFocus.transform.parent = lbAcc.transform.parent;
                break;
            case CHARACTER_STATE_INFO.EVADE:
                objFocus.transform.parent = lbEvade.transform.parent;
                break;
        }

        // The marker is placed again after reparenting. Setting transform.parent keeps the world
        // transform, so the local offset and scale would otherwise be whatever that conversion
        // produced.
        objFocus.transform.localPosition = new Vector3(200f, 0f, 0f);
        objFocus.transform.localScale = Vector3.one;

        InfoFocus(true);
        // Clears any buff icon highlight so that only the stat highlight remains.
        ReleaseAllBuffInfoFocus();
    }

    /// <summary>
    /// Only swaps the text; the stat focus marker is neither moved nor hidden here.
    /// </summary>
    public void SetInfo(BuffInfo buffInfo)
    {
        lbInfo.gameObject.SetActive(true);

        lbInfo.text = GetInfoText(buffInfo.kind);
    }

    /// <summary>
    /// The language pack's buff dictionary is keyed by the enum member's name.
    /// </summary>
    public string GetInfoText(BUFF_KIND buffKind)
    {
        return LocalData.languagePack.buffKindDic[buffKind.ToString()];
    }

    /// <summary>
    /// The base values come from the character's getters. Each stat's buff amount comes from the
    /// LocalData.buffDataList entry whose name equals the buff kind's enum name, read from dicData
    /// under the stat's key. A stat counts as buffed only if a buff of that kind is in curBuffList.
    /// If several data entries match a name, the last one in the list wins. If none match, the
    /// amount stays 0.
    /// </summary>
    public void UpdateInfo()
    {
        float[] dmg = LocalData.curMyCharacterData.GetRealDamage();
        float df = LocalData.curMyCharacterData.GetCurDf();
        int crit = LocalData.curMyCharacterData.GetCurCrit();
        int luck = LocalData.curMyCharacterData.GetCurLuck();
        int acc = LocalData.curMyCharacterData.GetCurAcc();
        int evade = LocalData.curMyCharacterData.GetCurEvade();

        bool dmgUpCheck = false;
        bool dmgDownCheck = false;
        bool dfUpCheck = false;
        bool dfDownCheck = false;
        bool critUpCheck = false;
        bool critDownCheck = false;
        bool luckUpCheck = false;
        bool luckDownCheck = false;
        bool evadeUpCheck = false;
        bool evadeDownCheck = false;
        bool accUpCheck = false;
        bool accDownCheck = false;

        float addDownDmg = 0f;
        float addUpDmg = 0f;
        float addDmg = 0f;
        float addDownDf = 0f;
        float addUpDf = 0f;
        float addDf = 0f;
        float addDownCrit = 0f;
        float addUpCrit = 0f;
        float addCrit = 0f; 
        float addDownLuck = 0f;
        float addUpLuck = 0f;
        float addLuck = 0f;
        float addDownEvade = 0f;
        float addUpEvade = 0f;
        float addEvade = 0f;
        float addDownAcc = 0f;
        float addUpAcc = 0f;
        float addAcc = 0f;


        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_DMG_DOWN)))
        {
            dmgDownCheck = true;
        }

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_DMG_UP)))
        {
            dmgUpCheck = true;
        }

        if(dmgDownCheck || dmgUpCheck)
        {
            if(dmgDownCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_DMG_DOWN.ToString()))
                    {
                        addDownDmg = value.dicData["dmg"];
                    }
                });                
            }
            if(dmgUpCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_DMG_UP.ToString()))
                    {
                        addUpDmg = value.dicData["dmg"];
                    }
                });           
            }

            // Damage is scaled by a percentage rather than shifted. For example, a down of 20 and
            // an up of 10 give (100 - 20 + 10) * 0.01 = 0.9, so a 10 - 20 range becomes 9.0 -
            // 18.0.
            addDmg = (100f - addDownDmg + addUpDmg) * 0.01f;
        }
        else
        {
            addDmg = 1f;
        }

        // Scales both ends of the range, which is index 0 as the low end and index 1 as the high
        // end, in the array returned by GetRealDamage.
        dmg[0] *= addDmg;
        dmg[1] *= addDmg;

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_DF_DOWN)))
        {
            dfDownCheck = true;
        }

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_DF_UP)))
        {
            dfUpCheck = true;
        }

        if(dfDownCheck || dfUpCheck)
        {
            if(dfDownCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_DF_DOWN.ToString()))
                    {
                        addDownDf = value.dicData["df"];
                    }
                });                
            }
            if(dfUpCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_DF_UP.ToString()))
                    {
                        addUpDf = value.dicData["df"];
                    }
                });           
            }

            // Defense is shifted by the raise minus the drop, then clamped below at 0 so it never
            // shows negative.
            addDf = addUpDf - addDownDf;
        }

        df += addDf;
        if(df < 0)
            df = 0;

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_CRIT_DOWN)))
        {
            critDownCheck = true;
        }

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_CRIT_UP)))
        {
            critUpCheck = true;
        }

        if(critDownCheck || critUpCheck)
        {
            if(critDownCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_CRIT_DOWN.ToString()))
                    {
                        addDownCrit = value.dicData["crit"];
                    }
                });                
            }
            if(critUpCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_CRIT_UP.ToString()))
                    {
                        addUpCrit = value.dicData["crit"];
                    }
                });           
            }

            addCrit = addUpCrit - addDownCrit;
        }

        // The cast truncates toward zero, so a net +2.7 adds 2 and a net -2.7 subtracts 2. Luck,
        // evade and accuracy below are cast the same way.
        crit += (int)addCrit;

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_LUCK_DOWN)))
        {
            luckDownCheck = true;
        }

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_LUCK_UP)))
        {
            luckUpCheck = true;
        }

        if(luckDownCheck || luckUpCheck)
        {
            if(luckDownCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_LUCK_DOWN.ToString()))
                    {
                        addDownLuck = value.dicData["luck"];
                    }
                });                
            }
            if(luckUpCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_LUCK_UP.ToString()))
                    {
                        addUpLuck = value.dicData["luck"];
                    }
                });           
            }

            addLuck = addUpLuck - addDownLuck;
        }

        luck += (int)addLuck;

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_EVADE_DOWN)))
        {
            evadeDownCheck = true;
        }

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_EVADE_UP)))
        {
            evadeUpCheck = true;
        }

        if(evadeDownCheck || evadeUpCheck)
        {
            if(evadeDownCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_EVADE_DOWN.ToString()))
                    {
                        addDownEvade = value.dicData["evade"];
                    }
                });                
            }
            if(evadeUpCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_EVADE_UP.ToString()))
                    {
                        addUpEvade = value.dicData["evade"];
                    }
                });           
            }

            addEvade = addUpEvade - addDownEvade;
        }

        evade += (int)addEvade;

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_ACC_DOWN)))
        {
            accDownCheck = true;
        }

        if(LocalData.curBuffList.Exists(value => value.kind.Equals(BUFF_KIND.BUFF_ACC_UP)))
        {
            accUpCheck = true;
        }

        if(accDownCheck || accUpCheck)
        {
            if(accDownCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_ACC_DOWN.ToString()))
                    {
                        addDownAcc = value.dicData["acc"];
                    }
                });                
            }
            if(accUpCheck)
            {
                LocalData.buffDataList.ForEach(value => 
                {
                    if(value.name.Equals(BUFF_KIND.BUFF_ACC_UP.ToString()))
                    {
                        addUpAcc = value.dicData["acc"];
                    }
                });           
            }

            addAcc = addUpAcc - addDownAcc;
        }

        acc += (int)addAcc;

        // Damage and defense show one decimal place; the other stats show as whole-number
        // percentages.
        lbDmg.text = string.Format("{0:f1}", dmg[0]) + " - " + string.Format("{0:f1}", dmg[1]);
        lbDf.text = string.Format("{0:f1}", df);
        lbCrit.text = crit.ToString() + "%";
        lbLuck.text = luck.ToString() + "%";
        lbAcc.text = acc.ToString() + "%";
        lbEvade.text = evade.ToString() + "%";

        // Every label goes back to white here. Callers such as In must run UpdateTextColor
        // afterwards to show buff colors.
        lbDmg.color = Color.white;
        lbDf.color = Color.white;
        lbCrit.color = Color.white;
        lbLuck.color = Color.white;
        lbAcc.color = Color.white;
        lbEvade.color = Color.white;
    }

    /// <summary>
    /// Calls ReleaseFocus on every slot, hidden ones included.
    /// </summary>
    public void ReleaseAllBuffInfoFocus()
    {
        objBuffInfoChildList.ForEach(value => value.GetComponent<InfoBuff>().ReleaseFocus());
    }
}
