/*
 * Shows an NPC event dialog in one of two layouts and reports the player's answer to
 * InGameEventScheduleManager as SUCCESS or FAIL. InWithImgAndTextAndGiveView lists the items the
 * NPC asks for through UpdateNpcGiveItem, which sets isLess and keeps the requested dictionary in
 * dicCurrentGiveItem; GiveOrRepair later reads both to either fail or pay the items and mark the
 * NPC as tradeable. InWithImgAndText shows only the image, text and button root 0, answered by Ok
 * or Cancel. Each button handler closes the panel before changing event state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventConfirmPanalManager : DefaultPanal {
    public static EventConfirmPanalManager instance;

    public Transform tfNPC_GiveItemViewGrid;
    public UIScrollBar sbGiveItemView;

    public UILabel lbTitle;
    public UISprite spImg;
    public UILabel lbText;

    public UILabel lbBtnOk;
    public UILabel lbBtnText;
    public UILabel lbBtnCancel;

    public GameObject[] objBtnRoots;
    public GameObject objGiveOrRepairBtn;
    public GameObject objScrollView;

    /// <summary>
    /// Children of the give-item grid, cached and hidden in Start; UpdateNpcGiveItem indexes them
    /// per requested item, so the grid needs at least that many children.
    /// </summary>
    private List<GameObject> objSourceItemList = new List<GameObject>();

    /// <summary>
    /// True when any requested item exceeds the owned count; written by UpdateNpcGiveItem, read by
    /// GiveOrRepair.
    /// </summary>
    private bool isLess;
    /// <summary>
    /// Holds a reference to the NPC's own trade dictionary, not a copy.
    /// </summary>
    private Dictionary<string, int> dicCurrentGiveItem;

    public override void Awake() {
        base.Awake();
        instance = this;
    }

    private void Start() {
        InitSourceItemList();
        lbBtnOk.text = LocalData.languagePack.commonDic["ok"];
        lbBtnCancel.text = LocalData.languagePack.commonDic["cancel"];
    }

    private void InitSourceItemList() {
        for( int i = 0; i < tfNPC_GiveItemViewGrid.childCount; i++ ) {
            objSourceItemList.Add(tfNPC_GiveItemViewGrid.GetChild(i).gameObject);
            tfNPC_GiveItemViewGrid.GetChild(i).gameObject.SetActive(false);
        }
    }

    public override void In() {
        base.In();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

    public override void Out() {
        base.Out();
    }

    public void GiveOrRepair() {
        Out();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);

        // The shortage path matches Cancel: FAIL, and the current event object recorded in
        // bEventOccured.
        if( isLess ) {
            MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
            MonoSingleton<InGameEventScheduleManager>.instance.eventProgressState = EVENT_PROGRESS_STATE.FAIL;
            MonoSingleton<InGameEventScheduleManager>.instance.bEventOccured.eventObject = MonoSingleton<InGameEventScheduleManager>.instance.curEventObjectState;
        } else {
            foreach( KeyValuePair<string, int> iter in dicCurrentGiveItem ) {
                // The second argument is the count left after paying, e.g. 8 owned and 3 asked
                // passes 5.
                GameManager.instance.SubtractItem(iter.Key, LocalData.curItemsDic[iter.Key] - iter.Value);
            }

            MonoSingleton<InGameEventScheduleManager>.instance.eventProgressState = EVENT_PROGRESS_STATE.SUCCESS;
            MonoSingleton<InGameEventScheduleManager>.instance.ActiveEventBtn(false);

            // The four NPC events each set their bit in the trade mask; any other event object
            // sets none, but the mask is saved either way.
            switch( MonoSingleton<InGameEventScheduleManager>.instance.curEventObjectState ) {
                case EVENT_OBJECT.NPC_LION:
                    SharedFunc.AddBitmask<NPC_BITMASK>(ref LocalData.bitmaskByNPC_TradeAble, NPC_BITMASK.LION);
                    break;
                case EVENT_OBJECT.NPC_SCARECROW:
                    SharedFunc.AddBitmask<NPC_BITMASK>(ref LocalData.bitmaskByNPC_TradeAble, NPC_BITMASK.SCARECROW);
                    break;
                case EVENT_OBJECT.NPC_GOBLIN:
                    SharedFunc.AddBitmask<NPC_BITMASK>(ref LocalData.bitmaskByNPC_TradeAble, NPC_BITMASK.GOBLIN);
                    break;
                case EVENT_OBJECT.NPC_EXPLORER:
                    SharedFunc.AddBitmask<NPC_BITMASK>(ref LocalData.bitmaskByNPC_TradeAble, NPC_BITMASK.EXPLORER);
                    break;
            }

            LocalData.instance.SaveBitmaskByNPC_TradeAble();
        }
    }

    public void Ok() {
        Out();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        MonoSingleton<InGameEventScheduleManager>.instance.eventProgressState = EVENT_PROGRESS_STATE.SUCCESS;
    }

    public void Cancel() {
        Out();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
        MonoSingleton<InGameEventScheduleManager>.instance.eventProgressState = EVENT_PROGRESS_STATE.FAIL;
        MonoSingleton<InGameEventScheduleManager>.instance.bEventOccured.eventObject = MonoSingleton<InGameEventScheduleManager>.instance.curEventObjectState;
    }

    // update npc info begin
    private void AllViewAbleObjectDeactive() {
        // Hides every button root and the scroll view so each In method shows only its own layout.
        for( int i = 0; i < objBtnRoots.Length; i++ ) {
            objBtnRoots[i].SetActive(false);
        }
        objScrollView.SetActive(false);
    }

    public void InWithImgAndTextAndGiveView(EVENT_OBJECT eventObject, string text) {
        NPC_INDEX index = NPC_INDEX.NONE;

        AllViewAbleObjectDeactive();

        // 버튼 켜기
        objBtnRoots[1].SetActive(true);
        objScrollView.SetActive( true );

        // A direct enum cast, so NPC_INDEX and EVENT_OBJECT values must match numerically for the
        // NPC data lookup.
        index = (NPC_INDEX)eventObject;

        UpdateNpcGiveItem(index);
        UpdateNpcInfo(eventObject, text);

        In();
        // With the item list shown, the image moves up to y 400 and the text to y 10.
        Vector3 pos = spImg.transform.localPosition;
        pos.y = 400f;
        spImg.transform.localPosition = pos;

        pos = lbText.transform.localPosition;
        pos.y = 10f;
        lbText.transform.localPosition = pos;
    }

    public void InWithImgAndText(EVENT_OBJECT eventObject, string text) {
        AllViewAbleObjectDeactive();

        objBtnRoots[0].SetActive(true);

        UpdateNpcInfo(eventObject, text);

        In();
        // Without the item list, the image sits at y 280 and the text lower, at y -240.
        Vector3 pos = spImg.transform.localPosition;
        pos.y = 280f;
        spImg.transform.localPosition = pos;

        pos = lbText.transform.localPosition;
        pos.y = -240f;
        lbText.transform.localPosition = pos;
    }

    private void UpdateNpcInfo(EVENT_OBJECT eventObject, string text) {
        // The title key is the part after the first underscore, e.g. NPC_GOBLIN gives "GOBLIN",
        // and a name without '_' throws IndexOutOfRangeException; the sprite is the whole
        // lower-cased name.
        string[] splitText = eventObject.ToString().Split('_');

        lbTitle.text = LocalData.languagePack.commonDic[splitText[1]];
        spImg.spriteName = eventObject.ToString().ToLower();
        lbText.text = text;

        // Only the scarecrow gets the repair label; other events not listed keep the previous
        // label.
        switch( eventObject ) {
            case EVENT_OBJECT.NPC_GOBLIN:
                lbBtnText.text = LocalData.languagePack.commonDic["give"];
                break;
            case EVENT_OBJECT.NPC_SCARECROW:
                lbBtnText.text = LocalData.languagePack.commonDic["repair"];
                break;
            case EVENT_OBJECT.NPC_LION:
                lbBtnText.text = LocalData.languagePack.commonDic["give"];
                break;
            case EVENT_OBJECT.NPC_EXPLORER:
                lbBtnText.text = LocalData.languagePack.commonDic["give"];
                break;
        }
    }

    private void UpdateNpcGiveItem(NPC_INDEX npc) {
        int total, index;
        string key = string.Empty;
        NPC_Data npcData = LocalData.npcDataList.Find((value) => value.index == npc);
        // Only the first trade upgrade entry is used as the request.
        NPC_TradeUpgradeData tradeUpgradeData = npcData.tradeUpgradeDataList[0];

        // Slots are switched on by the full count, including zero-valued entries; unfilled ones
        // are hidden again below.
        total = tradeUpgradeData.dicData.Count;

        for( int i = 0; i < total; i++ ) {
            objSourceItemList[i].SetActive(true);
        }

        index = 0;


        dicCurrentGiveItem = null;
        dicCurrentGiveItem = tradeUpgradeData.dicData;

        bool resourceLack = false;
        isLess = false;

        foreach( KeyValuePair<string, int> iter in tradeUpgradeData.dicData ) {
            if( iter.Value > 0 ) {
                key = iter.Key;
                if( iter.Value > LocalData.curItemsDic[key] ) {
                    // isLess stays true once any item is short, while resourceLack is per item and
                    // only marks that slot.
                    resourceLack = isLess = true;
                } else {
                    resourceLack = false;
                }

                objSourceItemList[index].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(key), key, iter.Value, -1), resourceLack);
                objSourceItemList[index].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[key], resourceLack);
                index++;
            }
        }

        for( ; index < objSourceItemList.Count; index++ ) {
            objSourceItemList[index].SetActive(false);
        }

        // Hides the panel while the grid repositions and the scroll bar resets, then shows it
        // again.
        if( objTargetPanal != null ) {
            objTargetPanal.GetComponent<UIPanel>().alpha = 0f;
        } else {
            GetComponent<UIPanel>().alpha = 0f;
        }

        tfNPC_GiveItemViewGrid.GetComponent<UIGrid>().Reposition();
        tfNPC_GiveItemViewGrid.GetComponent<UIGrid>().repositionNow = true;

        sbGiveItemView.value = 0f;

        if( objTargetPanal != null ) {
            objTargetPanal.GetComponent<UIPanel>().alpha = 1f;
        } else {
            GetComponent<UIPanel>().alpha = 1f;
        }

        // Disables and dims the give or repair button when anything is short.
        if( isLess ) {
            objGiveOrRepairBtn.GetComponent<BoxCollider>().enabled = false;
            objGiveOrRepairBtn.GetComponent<UISprite>().alpha = 0.5f;
        } else {
            objGiveOrRepairBtn.GetComponent<BoxCollider>().enabled = true;
            objGiveOrRepairBtn.GetComponent<UISprite>().alpha = 1f;
        }
    }
    // update npc info end
}
