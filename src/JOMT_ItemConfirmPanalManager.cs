/*
 * Offers a buy-or-cancel choice for the item held in item, drawn 200 units below a given point.
 * Either button closes the panel, unfocuses the chosen grid button and restores
 * JOMT_PanalManager's hint text. Buy also passes item to JOMT_ItemReconfirmPanal, which performs
 * the purchase.
 */
using UnityEngine;
public class JOMT_ItemConfirmPanalManager : DefaultPanal
{
    #region Singleton
    public static JOMT_ItemConfirmPanalManager instance = null;
    #endregion
    
    public Item item;
    public UILabel lbBuy;
	public UILabel lbCancel;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    public void SetText(string buy, string cancel)
    {
        lbBuy.text = buy;
		lbCancel.text = cancel;
    }

    public void Reset()
    {
        item = null;
    }

    public override void In()
    {
        base.In();
    }

    public override void Out()
    {
        base.Out();
    }

    /// <summary>
    /// Places the panel at the world point, then lowers it 200 units in its parent's local space.
    /// objTargetPanal is moved instead of this object whenever it is set.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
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

    public void Cancel()
    {
        Out();
        JOMT_PanalManager.instance.OutCurrentJOMT_Item();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);
        JOMT_PanalManager.instance.InfoReset();
        JOMT_PanalManager.instance.ResetText();
    }

    public void Buy()
    {
        Out();
        JOMT_PanalManager.instance.OutCurrentJOMT_Item();
        // Confirm builds the reconfirm panel's title from item and keeps item for that panel's
        // Buy, so item must not be null here.
        JOMT_ItemReconfirmPanal.instance.Confirm(item);
        JOMT_ItemReconfirmPanal.instance.In();
        JOMT_PanalManager.instance.InfoReset();
        JOMT_PanalManager.instance.ResetText();
    }
}
