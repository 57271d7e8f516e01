/*
 * Runs the equipment upgrade panel. UpdateItem looks up the upgrade target of an item, fills the
 * requirement slots through UpdateBluePrintItem, and shows current versus upgraded character stats
 * in six info rows. UpdateBluePrintItem sets upgradeAble from resource counts and workbench level,
 * and tags the current item when the workbench is what blocks it. Upgrade reads that state to
 * either show a failure message, or spend the resources, replace the equipment entry with a clone
 * of the upgraded data, refresh the stored item button and save. Reset clears the slots and this
 * shared state between uses.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;

public class EquipmentUpgradePanalManager : DefaultPanal {
    public static EquipmentUpgradePanalManager instance;

    public UISprite spTargetA;
    public UISprite spTargetB;
    public Transform tfGrid;
    public Transform tfInfoRoot;
    public UIScrollBar sbBluePrint;

    public UILabel lbTitle;
    public UILabel lbUpgrade;

    [HideInInspector]
    public GameObject objStoredItemBtn;
    /// <summary>
    /// Children of tfGrid, cached once in Start and toggled by index, so the grid needs at least as
    /// many children as a blueprint has slots to show.
    /// </summary>
    private List<GameObject> objSourceItemList = new List<GameObject>();
    /// <summary>
    /// Filled in Awake in hierarchy order; UpdateItem addresses rows 0 to 5 as DMG, DF, CRIT, LUCK,
    /// ACC and EVADE, so the child order must match.
    /// </summary>
    private List<UpgradeInfoItem> upgradeInfoItemList = new List<UpgradeInfoItem>();

    private readonly int infoItemInterval = 150;

    /// <summary>
    /// Blueprint chosen by the last UpdateBluePrintItem call; Upgrade spends its dicData.
    /// </summary>
    private EquipmentBlueprintData equipmentData;
    /// <summary>
    /// Equipment being upgraded; UpdateItem and Upgrade read it but neither assigns it, so it must
    /// hold the current item before UpdateItem runs.
    /// </summary>
    public EquipmentData dataA;
    private EquipmentData dataB;
    private EquipmentBlueprintData bluePrintData;

    private Item curItem;

    /// <summary>
    /// Cleared by UpdateBluePrintItem when any resource or the workbench level falls short; Upgrade
    /// spends resources only while it stays true.
    /// </summary>
    private bool upgradeAble = true;

    public override void Awake() {
        instance = this;
        base.Awake();
        tfInfoRoot.GetComponentsInChildren<UpgradeInfoItem>(upgradeInfoItemList);
    }

    private void Start() {
        InitSourceItemList();
    }

    public void SetText(string title, string upgrade) {
        lbTitle.text = title;
        lbUpgrade.text = upgrade;
    }

    /// <summary>
    /// Returns to the idle state: hides every slot, forgets the stored button and item, and allows
    /// upgrading again.
    /// </summary>
    public void Reset() {
        ResetBluePrintItem();

        objStoredItemBtn = null;
        curItem = null;
        upgradeAble = true;
    }

    public void ResetBluePrintItem() {
        for (int i = 0; i < objSourceItemList.Count; i++) {
            objSourceItemList[i].SetActive(false);
        }
    }

    public void UpdateItem(Item item) {
        // Chained lookups: the item's own entry names its upgrade, and the upgrade's entry and
        // blueprint share dataB's name. List.Find returns null when nothing matches, so a missing
        // entry throws on the next member access.
        EquipmentData tmpDataA = LocalData.equipmentDataList.Find((value) => value.name.Equals(item.name));
        dataB = LocalData.equipmentDataList.Find((value) => value.name.Equals(tmpDataA.upgradeName));
        bluePrintData = LocalData.equipmentBlueprintDataList.Find((value) => value.name.Equals(dataB.name));
        // Enum.Parse throws ArgumentException if the upper-cased name is not an ITEM_INDEX member.
        ITEM_INDEX indexByB = (ITEM_INDEX)Enum.Parse(typeof(ITEM_INDEX), dataB.name.ToUpper());

        UpdateBluePrintItem(new Item(indexByB, dataB.name, 1, item.native_id, bluePrintData.reqTier));
        SetAllTarget(dataA, dataB);

        // Only stats that dataB raises above zero are collected; those rows get green upgraded
        // values.
        List< CHARACTER_STATE_INFO > changeInfoList = new List<CHARACTER_STATE_INFO>();

        if( dataB.dmg[0] > 0f || dataB.dmg[1] > 0f ) {
            changeInfoList.Add(CHARACTER_STATE_INFO.DMG);
        }
        if( dataB.df > 0f ) {
            changeInfoList.Add(CHARACTER_STATE_INFO.DF);
        }
        if( dataB.crit > 0 ) {
            changeInfoList.Add(CHARACTER_STATE_INFO.CRIT);
        }
        if( dataB.luck > 0 ) {
            changeInfoList.Add(CHARACTER_STATE_INFO.LUCK);
        }
        if( dataB.acc > 0 ) {
            changeInfoList.Add(CHARACTER_STATE_INFO.ACC);
        }
        if( dataB.evade > 0 ) {
            changeInfoList.Add(CHARACTER_STATE_INFO.EVADE);
        }

        int targetValue = infoItemInterval / 2 * (changeInfoList.Count - 1);

        // Before-values are the character stat plus dataA, e.g. character dmg {10, 14} and dataA
        // dmg {2.5, 3} give "12.5 - 17.0" with one decimal.
        string dmg = string.Format("{0:f1}", LocalData.curMyCharacterData.dmg[0] + dataA.dmg[0]) +
            " - " + string.Format("{0:f1}", LocalData.curMyCharacterData.dmg[1] + dataA.dmg[1]);
        string df = (LocalData.curMyCharacterData.df + dataA.df).ToString();
        string crit = (LocalData.curMyCharacterData.crit + dataA.crit).ToString();
        string luck = (LocalData.curMyCharacterData.luck + dataA.luck).ToString();
        string acc = (LocalData.curMyCharacterData.acc + dataA.acc).ToString();
        string evade = (LocalData.curMyCharacterData.evade + dataA.evade).ToString();

        Color color = Color.white;

        // Every row is first set to white with the same value on both sides, so stats dataB does
        // not raise show no change and no green is left over from a previous item.
        upgradeInfoItemList[0].SetItem(dmg, dmg, color);
        upgradeInfoItemList[1].SetItem(df, df, color);
        upgradeInfoItemList[2].SetItem(crit, crit, color);
        upgradeInfoItemList[3].SetItem(luck, luck, color);
        upgradeInfoItemList[4].SetItem(acc, acc, color);
        upgradeInfoItemList[5].SetItem(evade, evade, color);

        // After-values put dataB on the same character stats; with dataB dmg {4, 5} the row reads
        // "12.5 - 17.0" to "14.0 - 19.0".
        for( int i = 0; i < changeInfoList.Count; i++ ) {
            switch( changeInfoList[ i ] ) {
                case CHARACTER_STATE_INFO.DMG:
                    string upgradeDmg = string.Format("{0:f1}", LocalData.curMyCharacterData.dmg[0] + dataB.dmg[0]) +
                    " - " + string.Format("{0:f1}", LocalData.curMyCharacterData.dmg[1] + dataB.dmg[1]);
                    upgradeInfoItemList[0].SetItem(dmg, upgradeDmg, Color.green);
                    break;
                case CHARACTER_STATE_INFO.DF:
                    upgradeInfoItemList[1].SetItem(df, (LocalData.curMyCharacterData.df + dataB.df).ToString(), Color.green);
                    break;
                case CHARACTER_STATE_INFO.CRIT:
                    upgradeInfoItemList[2].SetItem(crit, (LocalData.curMyCharacterData.crit + dataB.crit).ToString(), Color.green);
                    break;
                case CHARACTER_STATE_INFO.LUCK:
                    upgradeInfoItemList[3].SetItem(luck, (LocalData.curMyCharacterData.luck + dataB.luck).ToString(), Color.green);
                    break;
                case CHARACTER_STATE_INFO.ACC:
                    upgradeInfoItemList[4].SetItem(acc, (LocalData.curMyCharacterData.acc + dataB.acc).ToString(), Color.green);
                    break;
                case CHARACTER_STATE_INFO.EVADE:
                    upgradeInfoItemList[5].SetItem(evade, (LocalData.curMyCharacterData.evade + dataB.evade).ToString(), Color.green);
                    break;
            }
        }
    }

    private void SetAllTarget(EquipmentData dataA, EquipmentData dataB) {
        spTargetA.spriteName = dataA.name;
        spTargetB.spriteName = dataB.name;
    }

    private void InitSourceItemList() {
        for( int i = 0; i < tfGrid.childCount; i++ ) {
            objSourceItemList.Add(tfGrid.GetChild(i).gameObject);
        }
    }

    public void UpdateBluePrintItem(Item item) {
        int total = 0;
        int index = 0;
        string key = string.Empty;

        curItem = item;

        upgradeAble = true;

        // The return only leaves the lambda, so every entry is visited and the last name match is
        // kept; with no match equipmentData keeps its previous value.
        LocalData.equipmentBlueprintDataList.ForEach((value) => {
            if( value.name.Equals(item.name) ) {
                equipmentData = value;
                return;
            }
        });

        // Total() sets how many slots are switched on first; any slot left unfilled below is
        // hidden again at the end.
        total = equipmentData.Total();

        for( int i = 0; i < total; i++ ) {
            objSourceItemList[i].SetActive(true);
        }

        index = 0;

        // When the workbench is below the blueprint tier, slot 0 shows a workbench requirement
        // marked lacking and the resource slots move down by one.
        if( equipmentData.reqTier > 0 && LocalData.curWorkbenchLevel < equipmentData.reqTier ) {
            objSourceItemList[index].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("workbench"), "workbench", 1, item.reqTier), true);
            index++;
        }

        foreach( KeyValuePair<string, int> iter in equipmentData.dicData ) {
            // Zero-count entries get no slot. Indexing curItemsDic throws KeyNotFoundException for
            // a key the player dictionary lacks.
            if( iter.Value > 0 ) {
                key = iter.Key;
                bool resourceLack;

                // One short resource blocks the upgrade, e.g. needing 5 with 3 owned marks that
                // slot lacking and clears upgradeAble.
                if( iter.Value > LocalData.curItemsDic[key] ) {
                    resourceLack = true;
                    upgradeAble = false;
                } else {
                    resourceLack = false;
                }

                objSourceItemList[index].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(key), key, iter.Value, -1), resourceLack);
                objSourceItemList[index].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[key], resourceLack);
                index++;
            }
        }

        // Tags curItem so Upgrade shows the workbench message instead of the resource one.
        if( LocalData.curWorkbenchLevel < equipmentData.reqTier ) {
            upgradeAble = false;
            curItem.robbyObjectIndex = ROBBY_OBJECT_INDEX.WORKBENCH;
        }
        
        for( ; index < objSourceItemList.Count; index++ ) {
            objSourceItemList[index].SetActive(false);
        }

        // Alpha is set to 0 on the target panel, or on this one, before repositioning; this method
        // does not set it back.
        if( objTargetPanal != null ) {
            objTargetPanal.GetComponent<UIPanel>().alpha = 0f;
        } else {
            GetComponent<UIPanel>().alpha = 0f;
        }

        // Repositions the grid now and flags it for the next update, then scrolls the list back to
        // its start.
        tfGrid.GetComponent<UIGrid>().Reposition();
        tfGrid.GetComponent<UIGrid>().repositionNow = true;

        sbBluePrint.value = 0f;
    }

    public override void In() {
        base.In();
    }

    public override void Out() {
        base.Out();
    }

    public void Upgrade() {
        EquipmentData returnData = null;

        // The failure path spends nothing; the WORKBENCH tag from UpdateBluePrintItem picks which
        // message appears.
        if( upgradeAble == false ) {
            if( curItem.robbyObjectIndex == ROBBY_OBJECT_INDEX.WORKBENCH ) {
                MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_workbench_level, 1, 0.2f, Color.red);
            } else {
                MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red);
            }
        } else {
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.EQUIPMENT_CREATE);

            int value = 0;
            // Counts are not checked again here, so those checked in UpdateBluePrintItem must
            // still hold. SubtractItem gets the count left, not the amount spent: 12 owned and 5
            // required passes 7.
            foreach( KeyValuePair<string, int> iter in equipmentData.dicData ) {
                if( iter.Value > 0 ) {
                    value = LocalData.curItemsDic[iter.Key];
                    value -= iter.Value;

                    LocalData.curItemsDic[iter.Key] = value;
                    GameManager.instance.SubtractItem(iter.Key, value);
                }
            }

            // Each entry sharing dataA's native_id becomes a clone of dataB that keeps the old
            // native_id and slot; returnData ends as the last one replaced.
            for( int i = 0; i < LocalData.curEquipmentItemList.Count; i++ ) {
                if( LocalData.curEquipmentItemList[i].native_id == dataA.native_id ) {
                    int oldSurfaceIndex = dataA.native_id;
                    int newSurfaceIndex = dataB.id;
                    int oldSlot = LocalData.curEquipmentItemList[i].slot;

                    LocalData.curEquipmentItemList[i] = dataB.Clone();
                    LocalData.curEquipmentItemList[i].native_id = oldSurfaceIndex;
                    LocalData.curEquipmentItemList[i].slot = oldSlot;

                    returnData = LocalData.curEquipmentItemList[i];

                    // A slot above zero removes dataA's stat contribution and applies the new
                    // entry at once.
                    if( returnData.slot > 0 ) {
                        GameManager.instance.SubtractCharacterStateByEquipmentItem(dataA);
                        GameManager.instance.ImmediatelyChangeEquipment(returnData);
                    }
                }
            }

            // With no matching entry the method stops before the stored button, the message, the
            // save and closing the panel.
            if( returnData == null ) {
                return;
            }

            // objStoredItemBtn must be set before a successful upgrade, since Reset nulls it; the
            // Item's count argument is max_condition.
            objStoredItemBtn.GetComponent<StoredItemBtn>().SetEquipmentData( returnData );
            objStoredItemBtn.GetComponent<StoredItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(returnData.name), returnData.name, returnData.max_condition, returnData.native_id, bluePrintData.reqTier), false);

            StringBuilder stb = new StringBuilder();

            // The message is dataA's localized name, a space, then the upgrade_success text.
            stb.Append(LocalData.languagePack.GetGeneralizationText(dataA.name));
            stb.Append(" ");
            stb.Append(LocalData.languagePack.messagesDic[MESSAGE_STATE.upgrade_success.ToString()]);

            MonoSingleton<Message>.instance.ActiveMessage(stb.ToString(), 1, 0.2f, Color.yellow);

            LocalData.instance.SaveEquipmentItem();
            MonoSingleton<EquipmentStateUI>.instance.CheckAll();

            Out();
        }
    }
}
