using UnityEngine;

/// <summary>
/// Action box for materials and other plain backpack items: delete (after a confirm) or cancel.
/// The food and equipment boxes add their own buttons to it.
/// </summary>
public class ItemMaterialPanalManager : DefaultPanal
{
    public static ItemMaterialPanalManager instance;

    public Item item;
    public UILabel lbDelete;
    public UILabel lbCancel;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    public void SetText(string delete, string cancel)
    {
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
