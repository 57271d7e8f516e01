/*
 * Runs the JOMT shop screen: a grid of item buttons, a turn counter that gates the JOMT button,
 * and an info area describing the picked item. Start builds one button per item index from 1 to
 * 37. The chosen button is remembered through SetCurrentJOMT_Item and released by
 * OutCurrentJOMT_Item. UpdateItemOnDisplay fills the name and description labels and lays out stat
 * and buff icons, centred 250 units apart. The turn count lives in LocalData.jomtTurn, so
 * JOMT_init, JOMT_Reset and UpdateJOMT_Turn all act on shared state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JOMT_PanalManager : DefaultPanal
{
    #region Singleton
    public static JOMT_PanalManager instance = null;
    #endregion

    public GameObject pfJOMT_ItemBtn;
    public Transform tfJOMT_ItemGrid;
    public GameObject objJOMT_Btn;
    public GameObject objJOMT_TurnLabel;
    public UILabel lbTitle;
    [Header("Infomation")]
    [Space]
    public Transform tfInfoItemsRoot;
    public UILabel lbName, lbInfo, lbTextName;

    /// <summary>
    /// Child objects of tfInfoItemsRoot, in child order. Each layout puts its entry i into slot i.
    /// </summary>
    private List<GameObject> objInfoItemList = new List<GameObject>();
    /// <summary>
    /// Horizontal spacing between neighbouring info icons, in local units.
    /// </summary>
    private readonly int infoItemInterval = 250;
    /// <summary>
    /// The grid button currently in focus, or null. OutCurrentJOMT_Item unfocuses it and clears it.
    /// </summary>
    private GameObject objCurrentJOMT_Item = null;
    private List<GameObject> objJOMT_ItemList = new List<GameObject>();
    /// <summary>
    /// Prefix of each spawned button's name, which reads JOMT_ITEM_&lt;item name&gt;_&lt;index&gt;.
    /// </summary>
    private readonly string preName = "JOMT_ITEM";

    public override void Awake()
    {
        instance = this;

        base.Awake();

        // Starting from the maximum turn count leaves the JOMT button disabled until the count
        // reaches zero, unless JOMT_init runs. A maximum of 0 or less leaves the button enabled at
        // once.
        JOMT_Reset();

        // Collects the icon slots once, in child order.
        for (int i = 0; i < tfInfoItemsRoot.childCount; i++)
        {
            objInfoItemList.Add(tfInfoItemsRoot.GetChild(i).gameObject);
        }
    }

	void Start()
	{
		// Buttons are built in Start, after every Awake has run, and ResetText then shows the
		// click hint.
		InitJOMT_ItemBtns();
        ResetText();
	}

    public void SetTitle(string title)
    {
        lbTitle.text = title;
    }

    public void JOMT_init()
    {
        // Zero turns makes the JOMT button usable right away.
        LocalData.jomtTurn = 0;
        
        SetJOMT_Btn(true);
        DisplayJOMT_Turn();
    }

    public void JOMT_Reset()
    {
        LocalData.jomtTurn = ShareInternalDataManager.instance.JOMT_MaxTurn;

        SetJOMT_Btn(false);
        DisplayJOMT_Turn();
    }

    /// <summary>
    /// Enabled means fully opaque, clickable and with the turn label hidden. Disabled dims the
    /// button to 0.3 alpha, turns off its collider so it takes no clicks, and shows the turn label.
    /// </summary>
    public void SetJOMT_Btn(bool able)
    {
        if (able)
        {
            objJOMT_Btn.GetComponent<UIWidget>().alpha = 1.0f;
            objJOMT_Btn.GetComponent<BoxCollider>().enabled = true;

            objJOMT_TurnLabel.SetActive(false);
        }
        else
        {
            objJOMT_Btn.GetComponent<UIWidget>().alpha = 0.3f;
            objJOMT_Btn.GetComponent<BoxCollider>().enabled = false;

            objJOMT_TurnLabel.SetActive(true);
        }
    }

    public void DisplayJOMT_Turn()
    {
        // Zero or a negative count enables the button and leaves the label text untouched.
        if(LocalData.jomtTurn <= 0)
        {
            SetJOMT_Btn(true);

            return;
        }

        SetJOMT_Btn(false);
        // Korean puts the number before the word, for example 3 followed by the turn text. English
        // and every other language put the number after the word.
        switch (LocalData.curLanguage)
        {
            case SystemLanguage.English:
                objJOMT_TurnLabel.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["turn"] + " " + LocalData.jomtTurn.ToString();
                break;
            case SystemLanguage.Korean:
                objJOMT_TurnLabel.GetComponent<UILabel>().text = LocalData.jomtTurn.ToString() + " " + LocalData.languagePack.commonDic["turn"];
                break;
            default:
                objJOMT_TurnLabel.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["turn"] + " " + LocalData.jomtTurn.ToString();
                break;
        }
    }

    public void UpdateJOMT_Turn()
    {
        // Each call removes one turn. Starting at 3, three calls bring the count to 0 and
        // re-enable the button.
        LocalData.jomtTurn--;
        DisplayJOMT_Turn();
    }

    private void InitJOMT_ItemBtns()
    {
        GameObject newItem;
        Vector3 pos;
        Item item;
        string itemName = null;

        // Creates 37 buttons, for ITEM_INDEX values 1 through 37. Index 0 is not offered.
        for (int i = 1; i < 38; i++)
        {
            itemName = LocalData.instance.GetItemNameToIndex((ITEM_INDEX)i);

            newItem = Instantiate(pfJOMT_ItemBtn);
            newItem.name = preName + "_" + itemName + "_" + i.ToString();

            // Setting parent directly keeps the world transform, so scale is reset to one and z to
            // zero to sit flat in the grid. UIGrid.Reposition in In arranges x and y.
            newItem.transform.parent = tfJOMT_ItemGrid;
            newItem.transform.localScale = Vector3.one;
            pos = newItem.transform.localPosition;
            pos.z = 0;
            newItem.transform.localPosition = pos;

            // Each button receives its own Item, built from the index and the name.
            item = new Item((ITEM_INDEX)i, itemName, -1, -1);

            newItem.GetComponent<JOMT_ItemBtn>().SetItem(item);
            objJOMT_ItemList.Add(newItem);
        }
    }

    public void SetCurrentJOMT_Item(GameObject obj)
    {
        objCurrentJOMT_Item = obj;
    }

    public void OutCurrentJOMT_Item()
    {
        // With no focused button this does nothing, so callers can invoke it unconditionally.
        if (objCurrentJOMT_Item == null)
        {
            return;
        }

        objCurrentJOMT_Item.GetComponent<JOMT_ItemBtn>().OutFocus();
        objCurrentJOMT_Item = null;
    }

    /// <summary>
    /// Any press on the scroll bar closes the buy panel and unfocuses the chosen button.
    /// </summary>
    public void ScrollBarPress()
    {
        JOMT_ItemConfirmPanalManager.instance.Out();
        instance.OutCurrentJOMT_Item();
    }

    public override void In()
    {
        base.In();

        // Lays the grid's buttons out again each time the panel opens.
        tfJOMT_ItemGrid.GetComponent<UIGrid>().Reposition();
    }

    public override void Out()
    {
        base.Out();
    }

    /// <summary>
    /// Hides every icon and all three labels. The confirm panels call ResetText afterwards to bring
    /// the hint back.
    /// </summary>
    public void InfoReset()
    {
        AllOutInfoIcon();

        lbName.gameObject.SetActive(false);
        lbInfo.gameObject.SetActive(false);
        lbTextName.gameObject.SetActive(false);
    }

    public void ResetText()
    {
        lbTextName.gameObject.SetActive(true);
        lbTextName.text = LocalData.languagePack.commonDic["item_click"];
    }

    /// <summary>
    /// Each slot is hidden and moved back to the centre line at x 0, y -30.
    /// </summary>
    private void AllOutInfoIcon()
    {
        objInfoItemList.ForEach(value => {
            value.GetComponent<InfoItem>().SetActive(false);
            value.transform.localPosition = new Vector3(0, -30, 0);
        });
    }

    /// <summary>
    /// Builds icons from a food's stat dictionary. hp, hunger and mental are shown with their
    /// values whenever they are non-zero, negatives included. Each buff key is shown only when its
    /// value is positive, and only its kind is passed on. Unknown keys are skipped, and the icons
    /// follow the dictionary's enumeration order.
    /// </summary>
    private void RelocateInfoIcon(Dictionary<string, int> dicData, ITEM_DATA_CATEGORY category)
    {
        List<InfoDisplayData> tmpDataList = new List<InfoDisplayData>();

        foreach (var item in dicData)
        {
			switch (item.Key)
			{
				case "hp" :
					if(item.Value != 0)
						tmpDataList.Add(new InfoDisplayData(item.Value, INFO_DISPLAY_STATE.HP));
					break;
				case "hunger" :
					if(item.Value != 0)
						tmpDataList.Add(new InfoDisplayData(item.Value, INFO_DISPLAY_STATE.HUNGER));
					break;
				case "mental" :
					if(item.Value != 0)
						tmpDataList.Add(new InfoDisplayData(item.Value, INFO_DISPLAY_STATE.MENTAL));
					break;
				case "BUFF_EVADE_DOWN":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_EVADE_DOWN));
					break;
				case "BUFF_LUCK_DOWN":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_LUCK_DOWN));
					break;
				case "BUFF_ACC_DOWN":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_ACC_DOWN));
					break;
				case "BUFF_HP_DOWN_POISONING":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_HP_DOWN_POISONING));
					break;
				case "BUFF_HP_DOWN_BLEEDING":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_HP_DOWN_BLEEDING));
					break;
				case "BUFF_DF_DOWN":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DF_DOWN));
					break;
				case "BUFF_DMG_DOWN":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DMG_DOWN));
					break;
				case "BUFF_CRIT_DOWN":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_CRIT_DOWN));
					break;
				case "BUFF_CRIT_UP":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_CRIT_UP));
					break;
				case "BUFF_ACC_UP":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_ACC_UP));
					break;
				case "BUFF_EVADE_UP":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_EVADE_UP));
					break;
				case "BUFF_LUCK_UP":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_LUCK_UP));
					break;
				case "BUFF_DMG_UP":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DMG_UP));
					break;
				case "BUFF_DF_UP":
					if (item.Value > 0)
						tmpDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DF_UP));
					break;
			}
        }

        // With nothing to show, the slots stay as InfoReset left them.
        if (tmpDataList.Count == 0)
        {
            return;
        }

        // Centres the row on x 0 using integer spacing. Three icons give startX = -125 * 2 = -250,
        // so they sit at x = -250, 0 and 250; a single icon sits at 0.
        int startX = -(infoItemInterval / 2) * (tmpDataList.Count - 1);

        for (int i = 0; i < tmpDataList.Count; i++)
        {
            // Entry i uses slot i, so objInfoItemList needs at least as many slots as there are
            // entries.
            objInfoItemList[i].GetComponent<InfoItem>().SetActive(true);
            objInfoItemList[i].GetComponent<InfoItem>().SetValue(tmpDataList[i], category);
            objInfoItemList[i].transform.localPosition = new Vector3(startX + infoItemInterval * i, -30, 0);
        }
    }

    /// <summary>
    /// Same layout for plain hp, hunger and mental values, each shown only when non-zero, in that
    /// order.
    /// </summary>
    private void RelocateInfoIcon(int hp, int hunger, int mental, ITEM_DATA_CATEGORY category)
    {
        List<InfoDisplayData> tmpDataList = new List<InfoDisplayData>();

        if (hp != 0)
        {
            tmpDataList.Add(new InfoDisplayData(hp, INFO_DISPLAY_STATE.HP));
        }

        if (hunger != 0)
        {
            tmpDataList.Add(new InfoDisplayData(hunger, INFO_DISPLAY_STATE.HUNGER));
        }

        if (mental != 0)
        {
            tmpDataList.Add(new InfoDisplayData(mental, INFO_DISPLAY_STATE.MENTAL));
        }

        if (tmpDataList.Count == 0)
        {
            return;
        }

        int startX = -(infoItemInterval / 2) * (tmpDataList.Count - 1);

        for (int i = 0; i < tmpDataList.Count; i++)
        {
            objInfoItemList[i].GetComponent<InfoItem>().SetActive(true);
            objInfoItemList[i].GetComponent<InfoItem>().SetValue(tmpDataList[i], category);
            objInfoItemList[i].transform.localPosition = new Vector3(startX + infoItemInterval * i, -30, 0);
        }
    }

    /// <summary>
    /// Equipment layout with up to nine icons in fixed order: DMG, DF, HP, HUNGER, MENTAL, CRIT,
    /// LUCK, ACC, EVADE. DMG is a range read from dmg[0] and dmg[1] and shows when either bound is
    /// positive, so dmg needs at least two elements. The rest show when non-zero.
    /// </summary>
    private void RelocateInfoIcon(float[] dmg, float df, int hp, int hunger, int mental, int crit, int luck, int acc, int evade, ITEM_DATA_CATEGORY category)
    {
        List<InfoDisplayData> tmpDataList = new List<InfoDisplayData>();

        if (dmg[0] > 0 || dmg[1] > 0)
        {
            tmpDataList.Add(new InfoDisplayData(dmg, INFO_DISPLAY_STATE.DMG));
        }

        if (df != 0)
        {
            tmpDataList.Add(new InfoDisplayData(df, INFO_DISPLAY_STATE.DF));
        }

        if (hp != 0)
        {
            tmpDataList.Add(new InfoDisplayData(hp, INFO_DISPLAY_STATE.HP));
        }

        if (hunger != 0)
        {
            tmpDataList.Add(new InfoDisplayData(hunger, INFO_DISPLAY_STATE.HUNGER));
        }

        if (mental != 0)
        {
            tmpDataList.Add(new InfoDisplayData(mental, INFO_DISPLAY_STATE.MENTAL));
        }

        if (crit != 0)
        {
            tmpDataList.Add(new InfoDisplayData(crit, INFO_DISPLAY_STATE.CRIT));
        }

        if (luck != 0)
        {
            tmpDataList.Add(new InfoDisplayData(luck, INFO_DISPLAY_STATE.LUCK));
        }

        if (acc != 0)
        {
            tmpDataList.Add(new InfoDisplayData(acc, INFO_DISPLAY_STATE.ACC));
        }

        if (evade != 0)
        {
            tmpDataList.Add(new InfoDisplayData(evade, INFO_DISPLAY_STATE.EVADE));
        }

        if (tmpDataList.Count == 0)
        {
            return;
        }

        // Same centring as above. Nine icons start at -125 * 8 = -1000 and end at 1000.
        int startX = -(infoItemInterval / 2) * (tmpDataList.Count - 1);
        
        for (int i = 0; i < tmpDataList.Count; i++)
        {
            objInfoItemList[i].GetComponent<InfoItem>().SetActive(true);
            objInfoItemList[i].GetComponent<InfoItem>().SetValue(tmpDataList[i], category);
            objInfoItemList[i].transform.localPosition = new Vector3(startX + infoItemInterval * i, -30, 0);
        }
    }

    /// <summary>
    /// Clears the info area and names the item from the language pack by index. It then fills the
    /// icons and the description label according to item.itemCategory.
    /// </summary>
    public void UpdateItemOnDisplay(Item item)
    {
        string hpSign, hungerSign, mentalSign, dmgSign, dfSign;

        #region DisplayInfoIconReset

        InfoReset();

        #endregion

        lbName.gameObject.SetActive(true);
        lbName.text = LocalData.languagePack.itemDic[item.itemIndex];

        string infoStr = string.Empty;
        switch (item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.FOOD:

                // Food is matched by name against foodDataList. Its dicData must hold hp, hunger
                // and mental keys, or the indexer throws KeyNotFoundException.
                LocalData.foodDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        hpSign = SignMaker(value.dicData["hp"]);
                        hungerSign = SignMaker(value.dicData["hunger"]);
                        mentalSign = SignMaker(value.dicData["mental"]);

                        // The stat text is built, but lbInfo stays hidden for food, so only the
                        // icons show the values.
                        infoStr = "HP = " + hpSign + value.dicData["hp"] + " HUNGER = " + hungerSign + value.dicData["hunger"] + " MENTAL = " + mentalSign + value.dicData["mental"];

                        RelocateInfoIcon (value.dicData, ITEM_DATA_CATEGORY.FOOD);

                        lbInfo.gameObject.SetActive(false);
                    }
                });

                break;
            case ITEM_DATA_CATEGORY.EQUIPMENT:

				LocalData.equipmentDataList.ForEach (value => {
					if (value.name.Equals (item.name)) {
						lbName.text = LocalData.languagePack.itemDic[item.itemIndex];
					}

				});

                // The matching equipment entry drives the icons. lbInfo is shown only for TORCH,
                // RAIN_COAT and WINTER_COAT, whose text becomes a language-pack description; it is
                // hidden for every other piece.
                LocalData.equipmentDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        dmgSign = value.dmg[0].ToString() + " - " + value.dmg[1].ToString();
                        dfSign = SignMaker(value.df);
                        hpSign = SignMaker(value.max_hp);
                        hungerSign = SignMaker(value.max_hunger);
                        mentalSign = SignMaker(value.max_mental);

                        infoStr = "DMG = " + dmgSign + value.dmg + " DF = " + dfSign + value.df + " HP = " + hpSign + value.max_hp + " HUNGER = "
                                  + hungerSign + value.max_hunger + " MENTAL = " + mentalSign + value.max_mental;

                        RelocateInfoIcon(value.dmg, value.df, value.max_hp, value.max_hunger, value.max_mental, value.crit, value.luck, value.acc, value.evade, ITEM_DATA_CATEGORY.EQUIPMENT);

                        switch (LocalData.instance.GetItemIndexToName(item.name))
                        {
                            case ITEM_INDEX.TORCH:
                                lbInfo.gameObject.SetActive(true);
                                infoStr = LocalData.languagePack.commonDic["torch_desc"];
                                break;
                            case ITEM_INDEX.RAIN_COAT:
                                lbInfo.gameObject.SetActive(true);
                                infoStr = LocalData.languagePack.commonDic["rain_coat_desc"];
                                break;
                            case ITEM_INDEX.WINTER_COAT:
                                lbInfo.gameObject.SetActive(true);
                                infoStr = LocalData.languagePack.commonDic["winter_coat_desc"];
                                break;
                            default:
                                lbInfo.gameObject.SetActive(false);
                                break;
                        }
                    }
                });

                break;
            // MATERIAL and ETC show item.description, while LIVING_THINGS shows the common
            // living_thing text.
            case ITEM_DATA_CATEGORY.MATERIAL:
                infoStr = item.name.Replace('_', ' ');
                lbInfo.gameObject.SetActive(true);
                infoStr = item.description;
                break;
            case ITEM_DATA_CATEGORY.LIVING_THINGS:
                infoStr = item.name.Replace('_', ' ');
                lbInfo.gameObject.SetActive(true);
                infoStr = LocalData.languagePack.commonDic["living_thing"];
                break;
            case ITEM_DATA_CATEGORY.ETC:
                lbInfo.gameObject.SetActive(true);
                infoStr = item.description;
                break;
        }

        // Categories without a case keep lbInfo hidden from InfoReset, with empty text. An
        // unmatched food or equipment name does the same, and the icons stay cleared.
        lbInfo.text = infoStr;
    }

    /// <summary>
    /// Returns only the prefix: "+" for positive, empty for zero and for negative, whose number
    /// prints its own "-". For example, 5 gives "+", so the text reads "+5", and 0 reads "0".
    /// </summary>
    private string SignMaker(float value)
    {
        if (value > 0)
        {
            return "+";
        }
        else
        {
            return string.Empty;
        }
    }
}
