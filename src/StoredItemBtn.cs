using UnityEngine;

//소지품 아이템 버튼
/// <summary>
/// One backpack entry. A tap selects it, shows its info and opens the action box of its category
/// (eat, equip, material or living thing). Equipment shows its condition instead of a count.
/// </summary>
public class StoredItemBtn : MonoBehaviour
{
    public UISprite spImg;
    public UISprite spBg;
    public UISprite spFocus;
    public UILabel lbCount;
    public GameObject objEquip;
    public UISprite spCondition;

    Item item;
    EquipmentData equipmentData;

    /// <summary>
    /// Other boxes and confirm panels close on press down, as on the blueprint buttons.
    /// </summary>
    void OnPress(bool press)
    {
        if (press == true)
        {
            ItemEatPanalManager.instance.Out();
            ItemEquipPanalManager.instance.Out();
            ItemMaterialPanalManager.instance.Out();
            LivingThingsPanalManager.instance.Out();

            MixedItemConfirmPanalManager.instance.Cancel();
            TradeItemConfirmPanalManager.instance.Cancel();

            ItemPanalManager.instance.OutAllCurrentItem();
        }
    }

    void OnClick()
    {
        if (item == null)
        {
            return;
        }

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ITEM_CLICK);

        ItemPanalManager.instance.OutAllCurrentItem();
        ItemPanalManager.instance.SetCurrentStoredItem(gameObject);
        ItemPanalManager.instance.UpdateItemOnDisplay(item);

        Vector3 pos = transform.position;

        switch (item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.FOOD:
                ItemEatPanalManager.instance.item = item;
                ItemEatPanalManager.instance.In();
                ItemEatPanalManager.instance.SetPosition(pos);
                break;
            case ITEM_DATA_CATEGORY.EQUIPMENT:
                ItemEquipPanalManager.instance.item = item;
                ItemEquipPanalManager.instance.equipmentData = equipmentData;
                ItemEquipPanalManager.instance.objStoredItemBtn = gameObject;
                ItemEquipPanalManager.instance.CheckEquip();
                ItemEquipPanalManager.instance.In();
                ItemEquipPanalManager.instance.SetPosition(pos);
                break;
            case ITEM_DATA_CATEGORY.LIVING_THINGS:
                LivingThingsPanalManager.instance.item = item;
                LivingThingsPanalManager.instance.In();
                LivingThingsPanalManager.instance.SetPosition(pos);
                break;
            default:
                ItemMaterialPanalManager.instance.item = item;
                ItemMaterialPanalManager.instance.In();
                ItemMaterialPanalManager.instance.SetPosition(pos);
                break;
        }

        InFocus();
    }

    void InFocus()
    {
        spFocus.enabled = true;
    }

    public void OutFocus()
    {
        spFocus.enabled = false;
    }

    public Item GetItem()
    {
        return item;
    }

    public EquipmentData GetEquipmentData()
    {
        return equipmentData;
    }

    public void SetEquipmentData(EquipmentData equipmentData)
    {
        this.equipmentData = equipmentData;
    }

    /// <summary>
    /// checkEquip refreshes the equipped mark from the slot sign (positive = worn), as when the
    /// backpack is built from the save.
    /// </summary>
    public void SetItem(Item item, bool checkEquip)
    {
        this.item = item;

        UIAtlas atlas = AtlasManager.instance.GetAtlas(item.name);
        if (atlas != null)
        {
            spImg.atlas = atlas;
        }
        spImg.spriteName = item.name;

        spBg.color = LocalData.instance.GetItemOutLineColor(item.itemCategory);

        if (checkEquip)
        {
            SetEquip(equipmentData != null && equipmentData.slot > 0);
        }

        if (equipmentData != null)
        {
            lbCount.gameObject.SetActive(false);
            spCondition.gameObject.SetActive(true);
            UpdateCondition();
        }
        else
        {
            lbCount.gameObject.SetActive(true);
            spCondition.gameObject.SetActive(false);
            lbCount.text = item.count.ToString();
        }
    }

    /// <summary>
    /// Common items: cnt is the new amount, and zero or less removes the button from the backpack.
    /// Equipment: cnt is the condition left.
    /// </summary>
    public void ItemCountUpdate(int cnt, bool tween)
    {
        if (item == null)
        {
            return;
        }

        item.count = cnt;

        if (equipmentData != null)
        {
            UpdateCondition();
            return;
        }

        if (item.count <= 0)
        {
            ItemPanalManager.instance.RemoveItem(gameObject);
            return;
        }

        lbCount.text = item.count.ToString();

        if (tween)
        {
            lbCount.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
            TweenScale.Begin(lbCount.gameObject, 0.2f, Vector3.one);
        }
    }

    public void ItemCountUpdate(Item item)
    {
        ItemCountUpdate(item.count, false);
    }

    /// <summary>
    /// The bar shows condition over max_condition; a broken piece (0) is greyed.
    /// </summary>
    public void UpdateCondition()
    {
        if (equipmentData == null)
        {
            return;
        }

        float ratio = 0f;
        if (equipmentData.max_condition > 0)
        {
            ratio = (float)equipmentData.condition / equipmentData.max_condition;
        }

        spCondition.fillAmount = Mathf.Clamp01(ratio);
        spImg.color = equipmentData.condition > 0 ? Color.white : Color.gray;
    }

    /// <summary>
    /// A worn active-slot piece (the torch) is handed to GameManager to be turned off by itself, as
    /// InitMakeBtns does at launch.
    /// </summary>
    public void SetEquip(bool equip)
    {
        objEquip.SetActive(equip);

        if (equip && equipmentData != null && equipmentData.slot == 5)
            GameManager.instance.autoTurnOffTorchItemBtn = this;
    }
}
