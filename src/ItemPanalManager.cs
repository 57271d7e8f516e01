/*
 * Keeps the inventory panel's grid of stored-item buttons in step with LocalData, and drives the
 * item info, barter and blueprint-material views beside it. Awake publishes the static instance
 * and gathers the info-icon slots. Start builds buttons from LocalData's equipment list and item
 * dictionary, and pools the blueprint grid's existing children as material slots. Other scripts
 * then call the add, subtract, remove and equip methods, which edit objStoredItemList; its Count
 * is the backpack occupancy checked against the current backpack level's weight. Showing an item,
 * a barter pair or a blueprint always starts from InfoReset or a slot reset, then switches on and
 * positions only what is needed.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 획득한 아이템을 기록하는 스크립트
/// </summary>
public class ItemPanalManager : DefaultPanal
{
    /// <summary>
    /// Set in Awake. Other scripts reach this panel through it, so if more than one instance
    /// exists, the last Awake to run wins.
    /// </summary>
    public static ItemPanalManager instance;

    // 제작 아이템 BTN
    public GameObject bluePrintItemView = null;
    // 소지품 리스트에 추가될 아이템
    public GameObject pfStoredItemBtn = null;
    // 재료 리스트에 추가될 아이템
    public GameObject pfSourceItemBtn = null;

    /// <summary>
    /// Parent of the stored buttons. AddItem walks this transform's children, while every other
    /// lookup walks objStoredItemList, so the two must hold the same buttons.
    /// </summary>
    public Transform tfStoredItemGrid = null;
    /// <summary>
    /// The children present here when Start runs become the fixed pool of material slots. No slots
    /// are created later, so the pool size caps how many rows a blueprint can show.
    /// </summary>
    public Transform tfBluePrintGrid = null;
    // 아이템 정보창
    public Transform tfInfoItemsRoot = null;
    // 흥정 아이템 정보창
    [Header("Barter")]
    public Transform tfBarterItem = null;
    /// <summary>
    /// Barter view fields written by UpdateItemOnDisplayByBarter: sprite names are set to the raw
    /// item names, and labels get the localized names.
    /// </summary>
    public UISprite spFromItem = null;
    public UILabel lbFromName = null;
    public UISprite spToItem = null;
    public UILabel lbToName = null;

    [Space]
    [Header("Common")]
    public UIScrollView svBluePrint = null;
    public UIScrollView svStored = null;

    public UIScrollBar sbBluePrint = null;
    public UIScrollBar sbStored = null;

    public UILabel lbName = null;
    public UILabel lbInfo = null;
    public UILabel lbTextName = null;
    public UILabel lbBackpackCnt = null;
    public UILabel lbBackpackCntByBtn = null;

    [Header("OutLine")]
    public UISprite[] spOutLineArr = null;

    /// <summary>
    /// Currently focused buttons. Each Out method calls OutFocus on its button and then nulls the
    /// field, so null means nothing is selected.
    /// </summary>
    GameObject objCurrentStoredItem = null;
    GameObject objCurrentCombinedItem = null;
    GameObject objCurrentTradeItem = null;

    /// <summary>
    /// Last blueprint matched by UpdateBluePrintItem for each kind. They are fields, so a lookup
    /// that matches nothing leaves the previous blueprint in place.
    /// </summary>
    CookBlueprintData cookData = null;
    MaterialBlueprintData materialData = null;
    EquipmentBlueprintData equipmentData = null;

    /// <summary>
    /// Pooled material slots from the blueprint grid, filled by index from 0 upward.
    /// </summary>
    List<GameObject> objSourceItemList = new List<GameObject>();
    /// <summary>
    /// Buttons in the stored grid, in creation order. Its Count is what GetItemTotalCount reports
    /// as backpack occupancy.
    /// </summary>
    List<GameObject> objStoredItemList = new List<GameObject>();
    /// <summary>
    /// Icon slots under tfInfoItemsRoot in hierarchy order. The RelocateInfoIcon overloads put the
    /// i-th icon in slot i, so there must be at least as many children as icons shown at once.
    /// </summary>
    List<GameObject> objInfoItemList = new List<GameObject>();
    /// <summary>
    /// Prefix of stored button names. The item name follows, and for items built at Start and
    /// non-equipment items a running number is added too.
    /// </summary>
    string preName = "StoredItem";

    /// <summary>
    /// Horizontal gap between info icons in local units. Integer half of it, 125, sets the centring
    /// offset.
    /// </summary>
    readonly int infoItemInterval = 250;

    /// <summary>
    /// Handle to the running scroll-bar coroutine, kept so each new request can stop the previous
    /// one first.
    /// </summary>
    IEnumerator corBluePrintScrollBarReset = null;

    void Start()
    {
        // Buttons are built before the material pool is gathered. Both read state that exists once
        // Awake has run: LocalData lists and the blueprint grid's children.
        InitMakeBtns();
        InitSourceItemList();
        // Localized "item_click" prompt. InfoReset hides it and In shows it again.
        lbTextName.text = LocalData.languagePack.commonDic["item_click"];

    }



    public override void Awake()
    {
        instance = this;

        base.Awake();
        // Children are taken in hierarchy order, so slot 0 is the first child; AllOutInfoIcon and
        // every RelocateInfoIcon overload rely on this order.
        for (int i = 0; i < tfInfoItemsRoot.childCount; ++i)
        {
            objInfoItemList.Add(tfInfoItemsRoot.GetChild(i).gameObject);
        }
    }

    // 재 로딩 처리
    public void Reset()
    {
        // Destroys every stored button and empties the list, so occupancy drops to zero. Nothing
        // is rebuilt here; the grid stays empty until items are added again.
        for (int i = 0; i < objStoredItemList.Count; ++i)
        {
            Destroy(objStoredItemList[i]);
        }
        objStoredItemList.Clear();

        InfoReset();
    }

    /// <summary>
    /// Linear search by item name that returns the first match's Item, or null when no button
    /// matches. Every button must carry a StoredItemBtn whose item is set, or reading the name
    /// throws.
    /// </summary>
    public Item GetStoredItem(string name)
    {
        Item itemTarget = null;

        for (int i = 0; i < objStoredItemList.Count; i++)
        {
            if(objStoredItemList[i].GetComponent<StoredItemBtn>().GetItem().name.Equals(name))
            {
                return objStoredItemList[i].GetComponent<StoredItemBtn>().GetItem();
            }
        }

        return itemTarget;
    }

    /// <summary>
    /// Clears every info display before a new one is drawn: icons are hidden and parked, both
    /// labels and the barter view are turned off, and so is the click prompt.
    /// </summary>
    public void InfoReset()
    {
        AllOutInfoIcon();

        lbName.gameObject.SetActive(false);
        lbInfo.gameObject.SetActive(false);

        lbTextName.gameObject.SetActive(false);
        tfBarterItem.gameObject.SetActive(false);
    }

    /// <summary>
    /// Equipment is built first, then other items, sharing one itemCnt counter so the name suffixes
    /// run on across both loops. For example, two equipment pieces become _0 and _1, and the first
    /// item with a positive count becomes _2.
    /// </summary>
    void InitMakeBtns()
    {
        GameObject objItemBtn;
        Vector3 vec;
        int itemCnt = 0;
        // 장비
        for (int i = 0; i < LocalData.curEquipmentItemList.Count; ++i)
        {
            objItemBtn = Instantiate(pfStoredItemBtn);
            objItemBtn.name = preName + "_" + LocalData.curEquipmentItemList[i].name + "_" + itemCnt;
            // Assigning parent directly keeps the world transform, so scale is reset to one and
            // local z to zero to keep the button flat in the grid.
            objItemBtn.transform.parent = tfStoredItemGrid;
            objItemBtn.transform.localScale = Vector3.one;

            vec = objItemBtn.transform.localPosition;
            vec.z = 0;
            objItemBtn.transform.localPosition = vec;

            objItemBtn.GetComponent<StoredItemBtn>().SetEquipmentData(LocalData.curEquipmentItemList[i]);

            // The button for the slot-5 entry is handed to GameManager as autoTurnOffTorchItemBtn.
            // If several entries have slot 5, the last one built wins.
            if(LocalData.curEquipmentItemList[i].slot == 5)
            {
                GameManager.instance.autoTurnOffTorchItemBtn = objItemBtn.GetComponent<StoredItemBtn>();
            }

            // Equipment items are built with their condition and native_id from the list entry,
            // and SetItem gets true here but false for other items.
            var itemData = new Item(LocalData.instance.GetItemIndexToName(LocalData.curEquipmentItemList[i].name), LocalData.curEquipmentItemList[i].name, LocalData.curEquipmentItemList[i].condition, LocalData.curEquipmentItemList[i].native_id, -1);

            objItemBtn.GetComponent<StoredItemBtn>().SetItem(itemData, true);

            objStoredItemList.Add(objItemBtn);

            itemCnt++;
        }
        // 기타 아이템
        foreach (var item in LocalData.curItemsDic)
        {
            // Entries whose count is zero or negative get no button and do not advance itemCnt.
            if (item.Value > 0)
            {
                objItemBtn = Instantiate(pfStoredItemBtn);
                objItemBtn.name = preName + "_" + item.Key + "_" + itemCnt;
                objItemBtn.transform.parent = tfStoredItemGrid;
                objItemBtn.transform.localScale = Vector3.one;

                vec = objItemBtn.transform.localPosition;
                vec.z = 0;
                objItemBtn.transform.localPosition = vec;

                var itemData = new Item(LocalData.instance.GetItemIndexToName(item.Key), item.Key, item.Value, -1);

                objItemBtn.GetComponent<StoredItemBtn>().SetItem(itemData, false);

                objStoredItemList.Add(objItemBtn);

                itemCnt++;
            }
        }
        // One Reposition after both loops lays out every new child together.
        tfStoredItemGrid.GetComponent<UIGrid>().Reposition();
    }

    void InitSourceItemList()
    {
        for (int i = 0; i < tfBluePrintGrid.childCount; ++i)
        {
            objSourceItemList.Add(tfBluePrintGrid.GetChild(i).gameObject);
            tfBluePrintGrid.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns false without creating anything once objStoredItemList.Count has reached the current
    /// level's weight. Otherwise it builds a button, appends it to the list and grid, and returns
    /// true. With weight 10 and 9 buttons the tenth is added; with 10 buttons the call fails.
    /// </summary>
    public bool AddItemAndMake(string name, int cnt, EquipmentData equipmentData = null)
    {
        GameObject objItemBtn;
        Vector3 vec;
        int itemCnt = 0;
        string itemName;

        // The category is found in two steps: name to item index, then index to category.
        ITEM_DATA_CATEGORY categoryToEquipment = LocalData.instance.GetItemCatagoryToIndex(LocalData.instance.GetItemIndexToName(name));

        // Unlike UpdateBackpackCount and IsBackpackFull, curBackpackLevel is read here without
        // being clamped first.
        var weight = LocalData.backpackUpgradeDataList[LocalData.curBackpackLevel].weight;

        if (weight <= objStoredItemList.Count)
        {
            return false; 
        }

        if(categoryToEquipment == ITEM_DATA_CATEGORY.EQUIPMENT)
        {
            // Equipment names carry no numeric suffix, so two pieces with the same name get
            // identical GameObject names.
            itemName = preName + "_" + name;
        }
        else
        {
            // The suffix counts entries in curItemsDic with a positive count at call time, not the
            // list size. Three such entries give a name ending in _3.
            foreach (var item in LocalData.curItemsDic)
            {
                if (item.Value > 0)
                {
                    itemCnt++;
                }
            }
            itemName = preName + "_" + name + "_" + itemCnt;
        }

        objItemBtn = Instantiate(pfStoredItemBtn);
        objItemBtn.name = itemName;
        objItemBtn.transform.parent = tfStoredItemGrid;
        objItemBtn.transform.localScale = Vector3.one;

        vec = objItemBtn.transform.localPosition;
        vec.z = 0;
        objItemBtn.transform.localPosition = vec;

        // When GameManager is flagged for the wood-sword tutorial step, this new button gets an
        // ActionEventCallbackBtn. The flag is then set back to NONE, so only one button receives
        // it.
        switch (GameManager.instance.addEventCallback)
        {
            case ADD_EVENT_CALLBACK.ADD_ACTION_EVENT_CALLBACK_BTN_0_STORED_ITEM_BTN_MAKE_WOOD_SWORD:
                // 튜토리얼 3_3_6 (나무 검 제작 완료) 액션 이벤트 할당
                objItemBtn.AddComponent<ActionEventCallbackBtn>();
                GameManager.instance.addEventCallback = ADD_EVENT_CALLBACK.NONE;
                break;
        }

        if (categoryToEquipment == ITEM_DATA_CATEGORY.EQUIPMENT)
        {
            // The equipment data passed in is forwarded as given, even when the caller left it at
            // its null default.
            objItemBtn.GetComponent<StoredItemBtn>().SetEquipmentData(equipmentData);
        }

        // Without equipment data, cnt is the item count. With it, the Item takes max_condition as
        // its condition and native_id, and cnt goes into the last constructor argument.
        if (equipmentData == null) 
        {
            objItemBtn.GetComponent<StoredItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(name), name, cnt, -1), false);
        }
        else
        {
            objItemBtn.GetComponent<StoredItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(name), name, equipmentData.max_condition, equipmentData.native_id, cnt), false);
        }

        objStoredItemList.Add(objItemBtn);
        tfStoredItemGrid.GetComponent<UIGrid>().Reposition();

        return true;
    }

    /// <summary>
    /// Adds cnt to the first grid child whose item name equals name; if none matches, nothing
    /// changes. It walks the transform's children rather than objStoredItemList.
    /// </summary>
    public void AddItem(string name, int cnt)
    {
        string itmeStr;
        for (int i = 0; i < tfStoredItemGrid.childCount; ++i)
        {
            itmeStr = tfStoredItemGrid.GetChild(i).name;
            if(name.Equals(tfStoredItemGrid.GetChild(i).GetComponent<StoredItemBtn>().GetItem().name))
            {
                tfStoredItemGrid.GetChild(i).GetComponent<StoredItemBtn>().ItemCountUpdate(cnt, false);
                break;
            }
        }
    }





    public override void In()
    {
        // base.In runs first, then the prompt is shown, because InfoReset may have hidden it on
        // the last Out.
        base.In();

        lbTextName.gameObject.SetActive(true);

        // If the stored list was left scrolled, it is laid out again and the bar is snapped to 0,
        // so the panel reopens at the start of the list.
        if (sbStored.value != 0)
        {
            tfStoredItemGrid.GetComponent<UIGrid>().Reposition();
            tfStoredItemGrid.GetComponent<UIGrid>().repositionNow = true;
            sbStored.value = 0;
        }

        tfStoredItemGrid.GetComponent<UIGrid>().Reposition();

        // Outline tint by panel state. ON_CHARACTER_PANAL and any state not listed leave the
        // current colours. NONE uses the same tint as ON_BACKPACK_PANAL.
        switch (ShareInternalDataManager.instance.panalState)
        {
            case PANAL_STATE.ON_BACKPACK_PANAL:
                for (int i = 0; i < spOutLineArr.Length; ++i)
                {
                    spOutLineArr[i].color = new Color32(168, 118, 91, 255);
                }
                break;
            case PANAL_STATE.ON_COOKING_PANAL:
                for (int i = 0; i < spOutLineArr.Length; ++i)
                {
                    spOutLineArr[i].color = new Color32(138, 138, 138, 255);
                }
                break;
            case PANAL_STATE.ON_TRADE_PANAL:
                for (int i = 0; i < spOutLineArr.Length; ++i)
                {
                    spOutLineArr[i].color = new Color32(191, 105, 188, 255);
                }
                break;
            case PANAL_STATE.ON_WORKBENCH_PANAL:
                for (int i = 0; i < spOutLineArr.Length; ++i)
                {
                    spOutLineArr[i].color = new Color32(230, 64, 47, 255);
                }
                break;
            case PANAL_STATE.ON_CHARACTER_PANAL:
                break;
            case PANAL_STATE.NONE:
                for (int i = 0; i < spOutLineArr.Length; ++i)
                {
                    spOutLineArr[i].color = new Color32(168, 118, 91, 255);
                }
                break;
        }
    }

    public override void Out()
    {
        // Closing hides every material slot, releases all three selections and clears the info
        // area. OutCurrentStoredItem also runs InfoReset when something was selected, and
        // InfoReset then runs again unconditionally.
        base.Out();
        ResetBluePrintItem();

        OutCurrentStoredItem();
        OutCurrentCombinedItem();
        OutCurrentTradeItem();
        InfoReset();
        sbBluePrint.gameObject.SetActive(false);
    }

    public void ActiveBluePrintItemView(bool value)
    {
        // Toggles the blueprint item view's GameObject; nothing else in this class changes it.
        bluePrintItemView.SetActive(value);
    }

    public void SetCurrentStoredItem(GameObject obj)
    {
        // Only stores the reference. Focusing the button is left to the caller, and
        // OutCurrentStoredItem later unfocuses it.
        objCurrentStoredItem = obj;
    }



    public void UpdateItemOnDisplayByBarter(Item itemFrom, Item itemTo)
    {
        // Resets first so stat icons and the single-item labels from an earlier selection do not
        // overlap the barter view.
        InfoReset();

        tfBarterItem.gameObject.SetActive(true);

        // Sprite names equal the item names, so the atlas must contain sprites with those exact
        // names. The from label is green and the to label red.
        spFromItem.spriteName = itemFrom.name;
        // itemDic is indexed by itemIndex; an index with no entry throws KeyNotFoundException.
        lbFromName.text = LocalData.languagePack.itemDic[itemFrom.itemIndex];
        lbFromName.color = Color.green;

        // 흥정 후 얻을 ITEM으로 교체
        spToItem.spriteName = itemTo.name;
        lbToName.text = LocalData.languagePack.itemDic[itemTo.itemIndex];
        lbToName.color = Color.red;
    }

    public void UpdateItemOnDisplay(Item item)
    {
        // infoStr starts empty, so a category with no case below writes an empty string to lbInfo.
        string infoStr = string.Empty;

        string hpSign;
        string hungerSign;
        string mentalSign;
        string dmgSign;
        string dfSign;

        InfoReset();

        lbName.gameObject.SetActive(true);
        // The localized name is shown for every category, before the per-category detail.
        lbName.text = LocalData.languagePack.itemDic[item.itemIndex];

        switch (item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.FOOD:
                // For FOOD, the dicData of each foodDataList entry with a matching name drives the
                // icons, and lbInfo stays hidden. The lambda's return only ends the current
                // element, so ForEach still visits every entry. The hp, hunger and mental keys
                // must exist in dicData.
                LocalData.foodDataList.ForEach((value) =>
                {
                    if (value.name.Equals(item.name))
                    {
                        hpSign = SignMaker(value.dicData["hp"]);
                        hungerSign = SignMaker(value.dicData["hunger"]);
                        mentalSign = SignMaker(value.dicData["mental"]);
                        infoStr = "HP = " + hpSign + value.dicData["hp"]
                        + " HUNGER = " + hungerSign + value.dicData["hunger"]
                        + " MENTAL = " + mentalSign + value.dicData["mental"];
                        RelocateInfoIcon(value.dicData, ITEM_DATA_CATEGORY.FOOD);
                        lbInfo.gameObject.SetActive(false);
                    }
                    return;
                });
                break;
            case ITEM_DATA_CATEGORY.EQUIPMENT:
                LocalData.equipmentDataList.ForEach((value) =>
                {
                    if (value.name.Equals(item.name))
                    {
                        lbName.text = LocalData.languagePack.itemDic[item.itemIndex];
                    }
                    return;
                });
                LocalData.equipmentDataList.ForEach((value) =>
                {
                    if (value.name.Equals(item.name))
                    {
                        // The damage range is written as min and max from the first two dmg
                        // elements, so dmg needs at least two.
                        dmgSign = value.dmg[0].ToString() + " - " + value.dmg[1].ToString();
                        dfSign = SignMaker(value.df);
                        hpSign = SignMaker(value.max_hp);
                        hungerSign = SignMaker(value.max_hunger);
                        mentalSign = SignMaker(value.max_mental);
                        infoStr = "DMG = " + dmgSign + value.dmg
                        + " DF = " + dfSign + value.df
                        + " HP = " + hpSign + value.max_hp
                        + " HUNGER = " + hungerSign + value.max_hunger
                        + " MENTAL = " + mentalSign + value.max_mental;
                        // Icons are drawn for the equipment's stats. The torch, rain coat and
                        // winter coat then show their localized description in lbInfo; any other
                        // equipment keeps lbInfo hidden, so only icons appear.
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
                    return;
                });
                break;
            case ITEM_DATA_CATEGORY.MATERIAL:
                // 이름만 바꿔서 출력.
                infoStr = item.name.Replace('_', ' ');
                lbInfo.gameObject.SetActive(true);
                // MATERIAL ends with item.description shown in lbInfo.
                infoStr = item.description;
                break;
            case ITEM_DATA_CATEGORY.LIVING_THINGS:
                // 이름만 바꿔서 출력.
                infoStr = item.name.Replace('_', ' ');
                lbInfo.gameObject.SetActive(true);
                // LIVING_THINGS shows one shared localized text instead of a per-item description.
                infoStr = LocalData.languagePack.commonDic["living_thing"];
                break;
            case ITEM_DATA_CATEGORY.ETC:
                lbInfo.gameObject.SetActive(true);
                // ETC shows the item's own description.
                infoStr = item.description;
                break;
        }

        // The text is assigned even when lbInfo is hidden, as in the FOOD case, so it is already
        // in place if the label is switched on later.
        lbInfo.text = infoStr;
    }

    void AllOutInfoIcon()
    {
        // Every slot is hidden and moved back to x 0 on the y -30 row that all RelocateInfoIcon
        // overloads use, so no icon keeps its last horizontal offset.
        objInfoItemList.ForEach((value) =>
        {
            value.GetComponent<InfoItem>().SetActive(false);
            value.transform.localPosition = new Vector3(0, -30f, 0f);
        });
    }

    void RelocateInfoIcon(Dictionary<string, int> dicData, ITEM_DATA_CATEGORY category)
    {
        // Icons follow the dictionary's enumeration order. hp, hunger and mental are added for any
        // nonzero value, negatives included. Buff keys are added only when their value is
        // positive, and unknown keys are ignored.
        List<InfoDisplayData> displayDataList = new List<InfoDisplayData>();

        foreach (var value in dicData)
        {
            switch (value.Key)
            {
                case "hp":
                    if (value.Value != 0)
                    {
                        displayDataList.Add(new InfoDisplayData(value.Value, INFO_DISPLAY_STATE.HP));
                    }
                    break;
                case "hunger":
                    if (value.Value != 0)
                    {
                        displayDataList.Add(new InfoDisplayData(value.Value, INFO_DISPLAY_STATE.HUNGER));
                    }
                    break;
                case "mental":
                    if (value.Value != 0)
                    {
                        displayDataList.Add(new InfoDisplayData(value.Value, INFO_DISPLAY_STATE.MENTAL));
                    }
                    break;

                case "BUFF_EVADE_DOWN":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_EVADE_DOWN));
                    }
                    break;

                case "BUFF_LUCK_DOWN":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_LUCK_DOWN));
                    }
                    break;

                case "BUFF_ACC_DOWN":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_ACC_DOWN));
                    }
                    break;

                case "BUFF_HP_DOWN_POISONING":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_HP_DOWN_POISONING));
                    }
                    break;

                case "BUFF_HP_DOWN_BLEEDING":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_HP_DOWN_BLEEDING));
                    }
                    break;

                case "BUFF_DF_DOWN":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DF_DOWN));
                    }
                    break;

                case "BUFF_DMG_DOWN":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DMG_DOWN));
                    }
                    break;

                case "BUFF_CRIT_DOWN":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_CRIT_DOWN));
                    }
                    break;

                case "BUFF_CRIT_UP":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_CRIT_UP));
                    }
                    break;

                case "BUFF_ACC_UP":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_ACC_UP));
                    }
                    break;

                case "BUFF_EVADE_UP":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_EVADE_UP));
                    }
                    break;

                case "BUFF_LUCK_UP":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_LUCK_UP));
                    }
                    break;

                case "BUFF_DMG_UP":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DMG_UP));
                    }
                    break;

                case "BUFF_DF_UP":
                    if (value.Value > 0)
                    {
                        displayDataList.Add(new InfoDisplayData(BUFF_KIND.BUFF_DF_UP));
                    }
                    break;
            }
        }

        // With nothing to show, the slots stay hidden from the InfoReset that came before.
        if (displayDataList.Count == 0)
        {
            return;
        }

        // Centres the row on x 0. The first icon sits at -125 times (n - 1), and each next one 250
        // further right. For 3 icons, term is -250 and the positions are -250, 0 and 250; a single
        // icon sits at 0.
        int term = -(infoItemInterval / 2) * (displayDataList.Count - 1);

        for (int i = 0; i < displayDataList.Count; ++i)
        {

            // Icon i goes into slot i, so there cannot be more icons than children of
            // tfInfoItemsRoot.
            objInfoItemList[i].GetComponent<InfoItem>().SetActive(true);
            objInfoItemList[i].GetComponent<InfoItem>().SetValue(displayDataList[i], category);
            objInfoItemList[i].transform.localPosition = new Vector3(term + (infoItemInterval * i), -30f, 0f);
        }
    }

    void RelocateInfoIcon(Item itemFrom, Item itemTo)
    {
        // Fixed two-icon layout: term is -125 times 1, so the from item sits at -125 and the to
        // item at 125. Only slots 0 and 1 are touched.
        int cnt = 2;

        int term = -(infoItemInterval/2) * (cnt - 1);

        objInfoItemList[0].GetComponent<InfoItem>().SetActive(true);
        objInfoItemList[0].GetComponent<InfoItem>().SetValue(itemFrom);
        objInfoItemList[0].transform.localPosition = new Vector3(term + (infoItemInterval * 0), -30f, 0f);

        objInfoItemList[1].GetComponent<InfoItem>().SetActive(true);
        objInfoItemList[1].GetComponent<InfoItem>().SetValue(itemTo);
        objInfoItemList[1].transform.localPosition = new Vector3(term + (infoItemInterval * 1), -30f, 0f);
    }

    void RelocateInfoIcon(int hp, int hunger, int mental, ITEM_DATA_CATEGORY category)
    {
        // Same centring as the dictionary overload, for three fixed stats in HP, hunger, mental
        // order. Zero is skipped; negative values are shown.
        List<InfoDisplayData> displayDataList = new List<InfoDisplayData>();

        if (hp != 0)
        {
            displayDataList.Add(new InfoDisplayData(hp, INFO_DISPLAY_STATE.HP));
        }
        if (hunger != 0)
        {
            displayDataList.Add(new InfoDisplayData(hunger, INFO_DISPLAY_STATE.HUNGER));
        }
        if (mental != 0)
        {
            displayDataList.Add(new InfoDisplayData(mental, INFO_DISPLAY_STATE.MENTAL));
        }

        if (displayDataList.Count == 0)
        {
            return;
        }

        int term = -(infoItemInterval / 2) * (displayDataList.Count - 1);

        for (int i = 0; i < displayDataList.Count; ++i)
        {
            objInfoItemList[i].GetComponent<InfoItem>().SetActive(true);
            objInfoItemList[i].GetComponent<InfoItem>().SetValue(displayDataList[i], category);
            objInfoItemList[i].transform.localPosition = new Vector3(term + (infoItemInterval * i), -30f, 0f);
        }
    }

    void RelocateInfoIcon(float[] dmg, float df, int hp, int hunger, int mental, int crit, int luck, int acc, int evade, ITEM_DATA_CATEGORY category)
    {
        // Order is DMG, DF, HP, HUNGER, MENTAL, CRIT, LUCK, ACC, EVADE. Damage is shown when
        // either bound is positive, every other stat when nonzero. For example, dmg {2, 4}, df 1
        // and the rest zero gives two icons at -125 and 125.
        List<InfoDisplayData> displayDataList = new List<InfoDisplayData>();

        if(dmg[0] > 0 || dmg[1] > 0)
        {
            displayDataList.Add(new InfoDisplayData(dmg, INFO_DISPLAY_STATE.DMG));
        }
        if(df != 0)
        {
            displayDataList.Add(new InfoDisplayData(df, INFO_DISPLAY_STATE.DF));
        }
        if (hp != 0)
        {
            displayDataList.Add(new InfoDisplayData(hp, INFO_DISPLAY_STATE.HP));
        }
        if (hunger != 0)
        {
            displayDataList.Add(new InfoDisplayData(hunger, INFO_DISPLAY_STATE.HUNGER));
        }
        if (mental != 0)
        {
            displayDataList.Add(new InfoDisplayData(mental, INFO_DISPLAY_STATE.MENTAL));
        }
        if (crit != 0)
        {
            displayDataList.Add(new InfoDisplayData(crit, INFO_DISPLAY_STATE.CRIT));
        }
        if (luck != 0)
        {
            displayDataList.Add(new InfoDisplayData(luck, INFO_DISPLAY_STATE.LUCK));
        }
        if (acc != 0)
        {
            displayDataList.Add(new InfoDisplayData(acc, INFO_DISPLAY_STATE.ACC));
        }
        if (evade != 0)
        {
            displayDataList.Add(new InfoDisplayData(evade, INFO_DISPLAY_STATE.EVADE));
        }

        if(displayDataList.Count == 0)
        {
            return;
        }

        int term = - (infoItemInterval / 2) * (displayDataList.Count - 1);

        for (int i = 0; i < displayDataList.Count; ++i)
        {
            objInfoItemList[i].GetComponent<InfoItem>().SetActive(true);
            objInfoItemList[i].GetComponent<InfoItem>().SetValue(displayDataList[i], category);
            objInfoItemList[i].transform.localPosition = new Vector3(term + (infoItemInterval * i), -30f, 0f);
        }
    }

    /// <summary>
    /// Takes a float, so the int stats from food dicData and equipment are widened before the sign
    /// test.
    /// </summary>
    string SignMaker(float value)
    {
        // Positive gives "+", and anything else an empty string: a negative number prints its
        // own "-".
        if(value > 0)
        {
            return "+";
        }
        return string.Empty;
    }

    public GameObject GetCurrentStoredItem()
    {
        // Returns the stored selection, which is null when nothing is focused.
        return objCurrentStoredItem;
    }

    public void ResetBluePrintItem()
    {
        // Only hides the slots; their contents stay until the next UpdateBluePrintItem overwrites
        // them.
        for(int i = 0; i < objSourceItemList.Count; ++i)
        {
            objSourceItemList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Fills the material slots for item according to the panel state. On the workbench panel, the
    /// source is the backpack upgrade, the workbench upgrade, a material blueprint, or otherwise an
    /// equipment blueprint. On the cooking panel, it is the cooking pot upgrade or a cook
    /// blueprint. Any other state leaves the slots as they were but still hides and re-shows the
    /// panel below.
    /// </summary>
    public void UpdateBluePrintItem(Item item, bool isLock)
    {
        int cnt = 0;
        int recordCnt = 0;

        string itemName = string.Empty;

        bool isLack = true;

        // The bar is shown on every call; Out hides it again.
        sbBluePrint.gameObject.SetActive(true);

        switch (ShareInternalDataManager.instance.panalState)
        {
            case PANAL_STATE.ON_WORKBENCH_PANAL:
                if (item.itemIndex == ITEM_INDEX.BACKPACK)                // 백팩 제작 재료 설정.
                {
                    BackpackUpgradeData bpuData = null;
                    // The upgrade row whose reqTier equals item.reqTier is used, and the last
                    // match wins. With no match bpuData stays null and Total() throws.
                    LocalData.backpackUpgradeDataList.ForEach((value) =>
                    {
                        if (value.reqTier == item.reqTier)
                        {
                            bpuData = value;
                        }
                    });

                    // The first Total() slots are switched on before filling. The trailing loop
                    // then hides every slot from recordCnt on, so the slots left visible are
                    // exactly the rows written.
                    cnt = bpuData.Total();

                    for (int i = 0; i < cnt; ++i)
                    {
                        objSourceItemList[i].SetActive(true);
                    }

                    recordCnt = 0;
                    // The lock row takes slot 0 and pushes every material down one slot, so one
                    // slot past the Total() switched on above is switched on with it.
                    if (bpuData.reqTier > 0 && isLock)     // backpack or workbench 제작 하려는 경우, 잠금 상태라면 reqTier의 level이 표시됨.
                    {
                        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("backpack"), "backpack", 1, item.reqTier), true);
                        objSourceItemList[cnt].SetActive(true);
                        ++recordCnt;
                    }

                    foreach (var value in bpuData.dicData)
                    {
                        if (value.Value > 0)
                        {
                            itemName = value.Key;
                            // isLack is true when the player holds fewer than required, which marks
                            // the material as missing. Needing 3 with 2 held gives true; needing 3
                            // with 3 held gives false. The key must exist in curItemsDic, because
                            // the indexer is read without a lookup guard.
                            if (value.Value > LocalData.curItemsDic[itemName])
                            {
                                isLack = true;
                            }
                            else
                            {
                                isLack = false;
                            }

                            // The slot gets the required count through SetItem, and then the held
                            // count through ItemMaxCountUpdate, both with the same isLack flag.
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(itemName), itemName, value.Value), isLack);
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[itemName], isLack);
                            ++recordCnt;
                        }
                    }
                    // Hides every slot past the last written row, including any of the Total()
                    // slots switched on above that got no row.
                    for (; recordCnt < objSourceItemList.Count; ++recordCnt)
                    {
                        objSourceItemList[recordCnt].SetActive(false);
                    }
                }
                else if (item.itemIndex == ITEM_INDEX.WORKBENCH)          // 작업대 제작 재료 설정.
                {
                    WorkbenchUpgradeData wbuData = null;
                    // Same shape as the backpack branch: upgrade data is matched on reqTier, and
                    // the lock row names "workbench".
                    LocalData.workbenchUpgradeDataList.ForEach((value) =>
                    {
                        if (value.reqTier == item.reqTier)
                        {
                            wbuData = value;
                        }
                    });

                    cnt = wbuData.Total();

                    for (int i = 0; i < cnt; ++i)
                    {
                        objSourceItemList[i].SetActive(true);
                    }

                    recordCnt = 0;
                    if(wbuData.reqTier > 0 && isLock)     // backpack or workbench 제작 하려는 경우, 잠금 상태라면 reqTier의 level이 표시됨.
                    {
                        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("workbench"), "workbench", 1, item.reqTier), true);
                        objSourceItemList[cnt].SetActive(true);
                        ++recordCnt;
                    }

                    foreach (var value in wbuData.dicData)
                    {
                        if (value.Value > 0)
                        {
                            itemName = value.Key;
                            if (value.Value > LocalData.curItemsDic[itemName])
                            {
                                isLack = true;
                            }
                            else
                            {
                                isLack = false;
                            }

                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(itemName), itemName, value.Value), isLack);
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[itemName], isLack);
                            ++recordCnt;
                        }
                    }
                    for (; recordCnt < objSourceItemList.Count; ++recordCnt)
                    {
                        objSourceItemList[recordCnt].SetActive(false);
                    }
                }
                else if(item.itemCategory == ITEM_DATA_CATEGORY.MATERIAL) // 일반 재료 설정.    (가죽,파이버 등)
                {
                    // The material blueprint is matched by name, and the lock row uses the
                    // blueprint's own reqTier rather than item.reqTier.
                    LocalData.materialBlueprintDataList.ForEach((value) =>
                    {
                        if (value.name.Equals(item.name))
                        {
                            materialData = value;
                        }
                    });

                    cnt = materialData.Total();

                    for (int i = 0; i < cnt; ++i)
                    {
                        objSourceItemList[i].SetActive(true);
                    }

                    recordCnt = 0;
                    if (materialData.reqTier > 0 && isLock)     // backpack or workbench 제작 하려는 경우, 잠금 상태라면 reqTier의 level이 표시됨.
                    {
                        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("workbench"), "workbench", 1, materialData.reqTier), true);
                        objSourceItemList[cnt].SetActive(true);
                        ++recordCnt;
                    }

                    foreach (var value in materialData.dicData)
                    {
                        if (value.Value > 0)
                        {
                            itemName = value.Key;
                            if (value.Value > LocalData.curItemsDic[itemName])
                            {
                                isLack = true;
                            }
                            else
                            {
                                isLack = false;
                            }

                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(itemName), itemName, value.Value), isLack);
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[itemName], isLack);
                            ++recordCnt;
                        }
                    }
                    for (; recordCnt < objSourceItemList.Count; ++recordCnt)
                    {
                        objSourceItemList[recordCnt].SetActive(false);
                    }
                }
                else                                                    // 장비류 제작 재료 설정.          (검,방어구 등)
                {
                    // Any item on the workbench panel that is not the backpack, the workbench or a
                    // material lands here, so its name must match an equipment blueprint, or the
                    // equipmentData left from an earlier call is used.
                    LocalData.equipmentBlueprintDataList.ForEach((value) =>
                    {
                        if (value.name.Equals(item.name))
                        {
                            equipmentData = value;
                        }
                    });

                    cnt = equipmentData.Total();

                    for (int i = 0; i < cnt; ++i)
                    {
                        objSourceItemList[i].SetActive(true);
                    }

                    recordCnt = 0;
                    if(equipmentData.reqTier > 0 && isLock)     // backpack or workbench 제작 하려는 경우, 잠금 상태라면 reqTier의 level이 표시됨.
                    {
                        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("workbench"), "workbench", 1, equipmentData.reqTier), true);
                        objSourceItemList[cnt].SetActive(true);
                        ++recordCnt;
                    }

                    foreach (var value in equipmentData.dicData)
                    {
                        if (value.Value > 0)
                        {
                            itemName = value.Key;
                            if (value.Value > LocalData.curItemsDic[itemName])
                            {
                                isLack = true;
                            }
                            else
                            {
                                isLack = false;
                            }

                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(itemName), itemName, value.Value), isLack);
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[itemName], isLack);
                            ++recordCnt;
                        }
                    }
                    for (; recordCnt < objSourceItemList.Count; ++recordCnt)
                    {
                        objSourceItemList[recordCnt].SetActive(false);
                    }
                }
                break;
            case PANAL_STATE.ON_COOKING_PANAL:
                if(item.itemIndex == ITEM_INDEX.COOKINGPOT)
                {
                    CookingPotUpgradeData cpuData = null;
                    // The cooking pot upgrade row is matched on reqTier like the backpack, and its
                    // lock row names "cookingpot".
                    LocalData.cookingPotUpgradeDataList.ForEach((value) =>
                    {
                        if (value.reqTier == item.reqTier)
                        {
                            cpuData = value;
                        }
                    });

                    cnt = cpuData.Total();

                    for (int i = 0; i < cnt; ++i)
                    {
                        objSourceItemList[i].SetActive(true);
                    }

                    recordCnt = 0;
                    if(cpuData.reqTier > 0 && isLock)     // cookingpot, Cooking 제작 하려는 경우, 잠금 상태라면 reqTier의 level이 표시됨.
                    {
                        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("cookingpot"), "cookingpot", 1, item.reqTier), true);
                        objSourceItemList[cnt].SetActive(true);
                        ++recordCnt;
                    }

                    foreach (var value in cpuData.dicData)
                    {
                        if (value.Value > 0)
                        {
                            itemName = value.Key;
                            if (value.Value > LocalData.curItemsDic[itemName])
                            {
                                isLack = true;
                            }
                            else
                            {
                                isLack = false;
                            }

                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(itemName), itemName, value.Value), isLack);
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[itemName], isLack);
                            ++recordCnt;
                        }
                    }
                    for (; recordCnt < objSourceItemList.Count; ++recordCnt)
                    {
                        objSourceItemList[recordCnt].SetActive(false);
                    }
                }
                else
                {
                    // The cook blueprint is matched by name, and its lock row shows "cookingpot"
                    // with the blueprint's reqTier.
                    LocalData.cookBlueprintDataList.ForEach((value) =>
                    {
                        if (value.name.Equals(item.name))
                        {
                            cookData = value;
                        }
                    });

                    cnt = cookData.Total();

                    for (int i = 0; i < cnt; ++i)
                    {
                        objSourceItemList[i].SetActive(true);
                    }

                    recordCnt = 0;
                    if(cookData.reqTier > 0 && isLock)     // cookingpot, Cooking 제작 하려는 경우, 잠금 상태라면 reqTier의 level이 표시됨.
                    {
                        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("cookingpot"), "cookingpot", 1, cookData.reqTier), true);
                        objSourceItemList[cnt].SetActive(true);
                        ++recordCnt;
                    }

                    foreach (var value in cookData.dicData)
                    {
                        if (value.Value > 0)
                        {
                            itemName = value.Key;
                            if (value.Value > LocalData.curItemsDic[itemName])
                            {
                                isLack = true;
                            }
                            else
                            {
                                isLack = false;
                            }

                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(itemName), itemName, value.Value), isLack);
                            objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[itemName], isLack);
                            ++recordCnt;
                        }
                    }
                    for (; recordCnt < objSourceItemList.Count; ++recordCnt)
                    {
                        objSourceItemList[recordCnt].SetActive(false);
                    }
                }
                break;
        }

        // Alpha 0 hides the panel (objTargetPanal when set, otherwise this object's UIPanel) while
        // the grid is rearranged. BluePrintGridForceReposition sets it back to 1 at the end of the
        // same call.
        if (objTargetPanal != null)
        {
            objTargetPanal.GetComponent<UIPanel>().alpha = 0;
        }
        else
        {
            GetComponent<UIPanel>().alpha = 0;
        }

        BluePrintGridForceReposition();
    }

    public void BluePrintScrollBarReset()
    {
        // Stops any previous run of either scroll-bar coroutine, since both versions share this
        // handle, before starting a new one.
        if(corBluePrintScrollBarReset != null)
        {
            StopCoroutine(corBluePrintScrollBarReset);
        }
        corBluePrintScrollBarReset = CorBluePrintScrollBarReset();
        StartCoroutine(corBluePrintScrollBarReset);
    }

    IEnumerator CorBluePrintScrollBarReset()
    {
        // Waits for the end of the frame, shows slot 0 for one frame and then hides it. Slot 0
        // ends hidden whatever its state was before.
        yield return new WaitForEndOfFrame();

        objSourceItemList[0].SetActive(true);
        yield return new WaitForEndOfFrame();

        objSourceItemList[0].SetActive(false);
    }

    public void BluePrintScrollBarReset2()
    {
        // Shares the handle with BluePrintScrollBarReset, so calling this stops a running
        // CorBluePrintScrollBarReset before its own one-frame wait starts.
        if (corBluePrintScrollBarReset != null)
        {
            StopCoroutine(corBluePrintScrollBarReset);
        }
        corBluePrintScrollBarReset = CorBluePrintScrollBarReset2();
        StartCoroutine(corBluePrintScrollBarReset);
    }

    IEnumerator CorBluePrintScrollBarReset2()
    {
        // Waits until the end of one frame and then finishes.
        yield return new WaitForEndOfFrame();
    }

    public void UpdateBluePrintItemByTrade(Item item, Item tradeItem, bool isLock)
    {
        int cnt = 0;
        int recordCnt = 0;

        string itemName = string.Empty;

        bool isLack = true;

        // Two slots are switched on, but the trailing loop hides everything from slot 1 on, so
        // only slot 0, holding tradeItem, stays visible.
        cnt = 2;

        for (int i = 0; i < cnt; ++i)
        {
            objSourceItemList[i].SetActive(true);
        }

        recordCnt = 0;

        // isLack is true only when the player holds none of tradeItem, so the trade source is
        // marked missing. A count of 1 or more clears the mark.
        if(0 >= LocalData.curItemsDic[tradeItem.name])
        {
            isLack = true;
        }
        else
        {
            isLack = false;
        }
        // tradeItem is passed to the slot as given. Its name must be a key in curItemsDic for the
        // check above to succeed.
        objSourceItemList[recordCnt].GetComponent<SourceItemBtn>().SetItem(tradeItem, isLack);
        ++recordCnt;

        for (; recordCnt < objSourceItemList.Count; ++recordCnt)
        {
            objSourceItemList[recordCnt].SetActive(false);
        }

        // Same alpha hide and restore as in UpdateBluePrintItem, around the grid re-layout.
        if (objTargetPanal != null)
        {
            objTargetPanal.GetComponent<UIPanel>().alpha = 0;
        }
        else
        {
            GetComponent<UIPanel>().alpha = 0;
        }

        BluePrintGridForceReposition();
    }

    private void BluePrintGridForceReposition()
    {
        // Lays the grid out now and flags it to lay out again. The scroll bar is then set to 0 so
        // the list starts at its top, and only after that is the panel made visible.
        tfBluePrintGrid.GetComponent<UIGrid>().Reposition();
        tfBluePrintGrid.GetComponent<UIGrid>().repositionNow = true;
        sbBluePrint.value = 0;

        if (objTargetPanal != null)
        {
            objTargetPanal.GetComponent<UIPanel>().alpha = 1;
        }
        else
        {
            GetComponent<UIPanel>().alpha = 1;
        }
    }

    public void OutCurrentStoredItem()
    {
        // Does nothing when no stored item is selected, so InfoReset runs only after an actual
        // selection is released.
        if(objCurrentStoredItem == null)
        {
            return;
        }

        objCurrentStoredItem.GetComponent<StoredItemBtn>().OutFocus();
        objCurrentStoredItem = null;
        InfoReset();
    }

    public void SetCurrentCombinedItem(GameObject obj)
    {
        // Only stores the reference; OutCurrentCombinedItem later unfocuses it through
        // CombinedItemBtn.
        objCurrentCombinedItem = obj;
    }

    public GameObject GetCurrentCombinedItem()
    {
        return objCurrentCombinedItem;
    }

    public void OutCurrentCombinedItem()
    {
        if(objCurrentCombinedItem == null)
        {
            return;
        }

        // Unlike the stored version, releasing a combined selection leaves the info display as it
        // is.
        objCurrentCombinedItem.GetComponent<CombinedItemBtn>().OutFocus();
        objCurrentCombinedItem = null;
    }

    public void SetCurrentTradeItem(GameObject obj)
    {
        // Only stores the reference; OutCurrentTradeItem later unfocuses it through TradeItemBtn.
        objCurrentTradeItem = obj;
    }

    public GameObject GetCurrentTradeItem()
    {
        return objCurrentTradeItem;
    }
    public void OutCurrentTradeItem()
    {
        if (objCurrentTradeItem == null)
        {
            return;
        }

        objCurrentTradeItem.GetComponent<TradeItemBtn>().OutFocus();
        objCurrentTradeItem = null;
    }

    public void OutAllCurrentItem()
    {
        // Releases trade, stored and combined selections in that order. Only the stored release
        // also clears the info area.
        OutCurrentTradeItem();
        OutCurrentStoredItem();
        OutCurrentCombinedItem();
    }

    // 소비 ITEM 기능 수행
    public void SubtractItem(Item item)
    {
        // ForEach keeps overwriting storedObj, so the last button with a matching name is used.
        // With no match, storedObj stays null and the call on it throws NullReferenceException.
        GameObject storedObj = null;

        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetItem().name.Equals(item.name))
            {
                storedObj = value;
            }
        });

        storedObj.GetComponent<StoredItemBtn>().ItemCountUpdate(item);
    }

    public void SubtractItem(string name, int count)
    {
        // Same last-match lookup by name, then cnt is applied through ItemCountUpdate with false.
        GameObject storedObj = null;

        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetItem().name.Equals(name))
            {
                storedObj = value;
            }
        });

        storedObj.GetComponent<StoredItemBtn>().ItemCountUpdate(count, false);
    }

    public void SubtractItem(int native_id, int count)
    {
        // Every button whose equipment data has this native_id is updated, not just one. Buttons
        // without equipment data are skipped.
        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetEquipmentData() != null)
            {
                if (value.GetComponent<StoredItemBtn>().GetEquipmentData().native_id.Equals(native_id))
                {
                    value.GetComponent<StoredItemBtn>().ItemCountUpdate(count, false);
                }
            }
        });
    }

    public void RemoveItem(GameObject obj)
    {
        // Removing from the list first lowers occupancy at once. Unity's Destroy takes effect
        // after the current frame's update, so the grid re-layout waits in a coroutine.
        objStoredItemList.Remove(obj);
        Destroy(obj);
        StartCoroutine(CorStoredItemGridBlank());
    }

    IEnumerator CorStoredItemGridBlank()
    {
        // After the end of the frame, the destroyed child is gone and Reposition closes the gap.
        // The parent panel is hidden for one frame and then tweened back to alpha 1 over 0.25
        // seconds.
        yield return new WaitForEndOfFrame();
        tfStoredItemGrid.GetComponent<UIGrid>().Reposition();

        tfStoredItemGrid.parent.GetComponent<UIPanel>().alpha = 0;
        yield return new WaitForEndOfFrame();
        TweenAlpha.Begin(tfStoredItemGrid.parent.gameObject, 0.25f, 1, 0);
    }

    public void RemoveItem(string name)
    {
        // The last button whose item name matches is removed; with no match the call returns
        // without change.
        GameObject storedObj = null;

        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetItem().name.Equals(name))
            {
                storedObj = value;
            }
        });

        if(storedObj == null)
        {
            return;
        }

        RemoveItem(storedObj);
    }

    public void RemoveItem(int native_id)
    {
        // Matches on the native_id stored in the button's Item, unlike SubtractItem(int, int),
        // which reads it from the equipment data. The last match is removed.
        GameObject storedObj = null;

        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetItem().native_id == native_id)
            {
                storedObj = value;
            }
        });

        if (storedObj == null)
        {
            return;
        }

        RemoveItem(storedObj);
    }

    public void BrokenItem(int native_id)
    {
        // The last button whose Item has this native_id refreshes its condition display; an
        // unknown id is ignored.
        GameObject storedObj = null;

        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetItem().native_id == native_id)
            {
                storedObj = value;
            }
        });

        if (storedObj == null)
        {
            return;
        }

        storedObj.GetComponent<StoredItemBtn>().UpdateCondition();
    }

    // 아이템 장착 상태 변경
    public void EquipEquipmentItem(int native_id, bool equip)
    {
        // Sets the equipped state on every button whose equipment data has this native_id; buttons
        // without equipment data are skipped.
        objStoredItemList.ForEach((value) =>
        {
            if (value.GetComponent<StoredItemBtn>().GetEquipmentData() != null)
            {
                if (value.GetComponent<StoredItemBtn>().GetEquipmentData().native_id.Equals(native_id))
                {
                    value.GetComponent<StoredItemBtn>().SetEquip(equip);
                }
            }
        });
    }

    public void UpdateBackpackCount()
    {
        // A level past the end of the upgrade list is clamped to the last index and written back
        // into LocalData.
        if(LocalData.curBackpackLevel >= LocalData.backpackUpgradeDataList.Count)
        {
            LocalData.curBackpackLevel = LocalData.backpackUpgradeDataList.Count - 1;
        }

        var weight = LocalData.backpackUpgradeDataList[LocalData.curBackpackLevel].weight;
        var cnt = GetItemTotalCount();

        // At or over capacity the label reads max, otherwise count over weight. With weight 20, 7
        // buttons show 7/20 and 20 buttons show max/20. Both labels always get the same text.
        if (cnt >= weight)
        {
            lbBackpackCnt.text = "max/" + weight;
            lbBackpackCntByBtn.text = lbBackpackCnt.text;
        }
        else
        {
            lbBackpackCnt.text = cnt.ToString() + "/" + weight;
            lbBackpackCntByBtn.text = lbBackpackCnt.text;
        }
    }

    public bool CheckBackpackFull()
    {
        // Same test as IsBackpackFull but without the clamp, so a level past the end of the list
        // throws ArgumentOutOfRangeException.
        var weight = LocalData.backpackUpgradeDataList[LocalData.curBackpackLevel].weight;
        var cnt = GetItemTotalCount();

        if (cnt >= weight)
        {
            return true;
        }
        return false;
    }
    // 아이템(소지품) 획득 가능 판정.
    public bool IsBackpackFull()
    {
        // Clamps the level first, so an out-of-range level is treated as the last one and written
        // back into LocalData.
        if (LocalData.curBackpackLevel >= LocalData.backpackUpgradeDataList.Count)
        {
            LocalData.curBackpackLevel = LocalData.backpackUpgradeDataList.Count - 1;
        }

        var weight = LocalData.backpackUpgradeDataList[LocalData.curBackpackLevel].weight;
        var cnt = GetItemTotalCount();

        if (cnt >= weight)
        {
            return true;
        }
        return false;
    }

    // 전체 소지 수, 아이템분류(장비,자원,식료) 상관 없음.
    private int GetItemTotalCount()
    {
        // Counts buttons, not quantities, so a stack of five of one item fills a single unit of
        // weight.
        return objStoredItemList.Count; 
    }
}
