/*
 * Offers kill, delete or cancel for the living thing held in item, placed near a clamped world
 * point. Kill feeds the item through GameManager, converts it to a material and closes the related
 * item panels. Delete hands the item to ItemConfirmPanalManager, and Cancel clears it and shows
 * ItemPanalManager's hint again.
 */
using UnityEngine;

public class LivingThingsPanalManager : DefaultPanal
{
    #region Singleton
    public static LivingThingsPanalManager instance = null;
    #endregion
    
    public Item item;
    public UILabel lbKill;
    public UILabel lbDelete;
	public UILabel lbCancel;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }
    
    public void SetText(string kill, string delete, string cancel)
    {
        lbKill.text = kill;
        lbDelete.text = delete;
		lbCancel.text = cancel;
    }

    public override void In()
    {
        base.In();
    }

    public override void Out()
    {
        base.Out();
    }

    public void Reset()
    {
        item = null;
    }

    public void SetPosition(Vector3 pos)
    {

        // Clamps x to ±0.2152778 and y to at least -0.7986112 in world units before placing, then
        // lowers the panel 200 local units as JOMT_ItemConfirmPanalManager does. For example, x
        // 0.5 becomes 0.2152778.
        float x = pos.x;
        float minX = -0.2152778f;
        float maxX = +0.2152778f;

        float minY = -0.7986112f;

        if (x < minX)
            x = minX;

        if (x > maxX)
            x = maxX;

        pos.x = x;

        if (pos.y < minY)
            pos.y = minY;

        if (objTargetPanal != null)
        {
            objTargetPanal.transform.position = pos;

            pos = objTargetPanal.transform.localPosition;
            pos.y -= 200f;
            objTargetPanal.transform.localPosition = pos;
        }
        else
        {
            this.transform.position = pos;

            pos = this.transform.localPosition;
            pos.y -= 200f;
            this.transform.localPosition = pos;
        }
    }

    public void Kill()
    {
        Out();

        // EatFood runs before ConvertLivingThingToMaterial, and the backpack count is refreshed
        // after both.
        GameManager.instance.EatFood(item);
        GameManager.instance.ConvertLivingThingToMaterial(item);

        ItemPanalManager.instance.UpdateBackpackCount();

        // RAT and any unlisted index play the rat sound, and both birds play the bird sound.
        switch (item.itemIndex)
        {
            case ITEM_INDEX.RAT:
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.RAT_DEAD);
                break;
            case ITEM_INDEX.BLUE_BIRD:
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BIRD_DEAD);
                break;
            case ITEM_INDEX.RED_BIRD:
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BIRD_DEAD);
                break;
            default:
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.RAT_DEAD);
                break;
        }

        // Closes the eat, equip and material panels and cancels the mix and trade confirmations,
        // then drops focus from every chosen item.
        ItemEatPanalManager.instance.Out();
        ItemEquipPanalManager.instance.Out();
        ItemMaterialPanalManager.instance.Out();

        instance.Out();

        ItemPanalManager.instance.InfoReset();
        MixedItemConfirmPanalManager.instance.Cancel();
        TradeItemConfirmPanalManager.instance.Cancel();

        ItemPanalManager.instance.OutAllCurrentItem();
    }

    public void Delete()
    {
        Out();
        // Deletion itself is left to ItemConfirmPanalManager.Confirm, which receives the item
        // before the stored-item focus is cleared.
        ItemConfirmPanalManager.instance.Confirm(item);
        ItemPanalManager.instance.OutCurrentStoredItem();

        ItemPanalManager.instance.UpdateBackpackCount();

        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }
    public void Cancel()
    {
        Out();

        ItemPanalManager.instance.OutCurrentStoredItem();
        // item is cleared only here and in Reset; Kill and Delete keep it.
        item = null;
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);

        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }
}
