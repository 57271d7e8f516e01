using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Action box for equipment in the backpack: put on or take off, delete, upgrade, repair.
/// The caller sets item, equipmentData and objStoredItemBtn, then CheckEquip.
/// </summary>
public class ItemEquipPanalManager : ItemMaterialPanalManager
{
    public static new ItemEquipPanalManager instance;

    [HideInInspector]
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public EquipmentData equipmentData;
    public GameObject objStoredItemBtn;

    public UISprite spEquip;
    public GameObject objUpgradeBtn;
    public GameObject objRepairBtn;

    public UILabel lbUpgrade;
    public UILabel lbRepair;

    bool isEquip;

    /// <summary>
    /// DefaultPanal's Awake is empty; the material box's would set its own instance.
    /// </summary>
    public override void Awake()
    {
        instance = this;
    }

    public void SetText(string delete, string cancel, string upgrade, string repair)
    {
        SetText(delete, cancel);
        lbUpgrade.text = upgrade;
        lbRepair.text = repair;
    }

    /// <summary>
    /// Upgrade needs an upgraded piece with a blueprint, repair a blueprint of this piece.
    /// </summary>
    public override void In()
    {
        base.In();

        objUpgradeBtn.SetActive(GetUpgradeData() != null);
        objRepairBtn.SetActive(GetBlueprint(item.name) != null);
    }

    /// <summary>
    /// A positive slot means the piece is worn, so the button offers to take it off.
    /// </summary>
    public void CheckEquip()
    {
        isEquip = equipmentData != null && equipmentData.slot > 0;
        spEquip.spriteName = isEquip ? "release" : "equip";
    }

    /// <summary>
    /// The equip button. The tutorial waits on onFinished, which runs once.
    /// </summary>
    public void Equip()
    {
        if (equipmentData == null)
            return;

        EquipAndRelease();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);

        if (onFinished.Count > 0)
        {
            EventDelegate.Execute(onFinished);
            onFinished.Clear();
        }
    }

    /// <summary>
    /// Toggles the piece through GameManager.UpdateEquipment (slot sign, stats, model, XML save),
    /// then refreshes the bars (new maxima), the equipment icons and the info view.
    /// </summary>
    public void EquipAndRelease()
    {
        Out();

        GameManager.instance.UpdateEquipment(equipmentData);
        GameManager.instance.UpdateCharacterState(0, 0, 0);

        MonoSingleton<EquipmentStateUI>.instance.CheckAll();
        CharacterInfoPanalManager.instance.UpdateInfo();

        isEquip = !isEquip;

        ItemPanalManager.instance.OutCurrentStoredItem();
        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }

    public void Upgrade()
    {
        if (equipmentData == null || GetUpgradeData() == null)
            return;

        Out();

        EquipmentUpgradePanalManager.instance.dataA = equipmentData;
        EquipmentUpgradePanalManager.instance.objStoredItemBtn = objStoredItemBtn;
        EquipmentUpgradePanalManager.instance.UpdateItem(item);
        EquipmentUpgradePanalManager.instance.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    public void Repair()
    {
        if (equipmentData == null || GetBlueprint(item.name) == null)
            return;

        Out();

        EquipmentRepairPanalManager.instance.dataA = equipmentData;
        EquipmentRepairPanalManager.instance.objStoredItemBtn = objStoredItemBtn;
        EquipmentRepairPanalManager.instance.UpdateItem(item);
        EquipmentRepairPanalManager.instance.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    EquipmentData GetUpgradeData()
    {
        if (item == null)
            return null;

        EquipmentData data = LocalData.equipmentDataList.Find(value => value.name.Equals(item.name));
        if (data == null || string.IsNullOrEmpty(data.upgradeName))
            return null;

        EquipmentData upgradeData = LocalData.equipmentDataList.Find(value => value.name.Equals(data.upgradeName));
        if (upgradeData == null || GetBlueprint(upgradeData.name) == null)
            return null;

        return upgradeData;
    }

    EquipmentBlueprintData GetBlueprint(string name)
    {
        return LocalData.equipmentBlueprintDataList.Find(value => value.name.Equals(name));
    }
}
