using UnityEngine;

/// <summary>
/// Action box for food in the backpack: use (eat) it, hand it to the delete confirm, or cancel.
/// </summary>
public class ItemEatPanalManager : DefaultPanal
{
    public static ItemEatPanalManager instance;

    public Item item;
    public UILabel lbUse;
    public UILabel lbDelete;
    public UILabel lbCancel;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    public void SetText(string use, string delete, string cancel)
    {
        lbUse.text = use;
        lbDelete.text = delete;
        lbCancel.text = cancel;
    }

    /// <summary>
    /// Clamped like the other item boxes, then dropped 200 local units below the button.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        pos.x = Mathf.Clamp(pos.x, -0.2152778f, 0.2152778f);
        if (pos.y < -0.7986112f)
            pos.y = -0.7986112f;

        Transform tf = objTargetPanal != null ? objTargetPanal.transform : transform;
        tf.position = pos;

        pos = tf.localPosition;
        pos.y -= 200f;
        tf.localPosition = pos;
    }

    /// <summary>
    /// Eating takes one from the stack and applies the food's effects (GameManager.EatFood).
    /// </summary>
    public void Use()
    {
        if (item == null)
            return;

        Out();

        GameManager.instance.EatFood(item);
        ItemPanalManager.instance.UpdateBackpackCount();
        CharacterInfoPanalManager.instance.UpdateInfo();

        ItemPanalManager.instance.OutCurrentStoredItem();
        item = null;

        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }

    public void Delete()
    {
        if (item == null)
            return;

        Out();
        ItemConfirmPanalManager.instance.Confirm(item);
        ItemPanalManager.instance.OutCurrentStoredItem();
        ItemPanalManager.instance.UpdateBackpackCount();
        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }

    public void Cancel()
    {
        Out();

        ItemPanalManager.instance.OutCurrentStoredItem();
        item = null;
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);
        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }
}
