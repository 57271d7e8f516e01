/*
 * Asks a second time before spending gems on an item. Confirm opens the panel, titles it with the
 * item's display name and keeps the item. Buy then checks the gem balance and backpack room. Only
 * when both allow it does Buy take the gems, add the item and play the purchase sounds, the second
 * one 0.2 s later by coroutine. Cancel just closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class JOMT_ItemReconfirmPanal : DefaultPanal
{
    #region Singleton
    public static JOMT_ItemReconfirmPanal instance = null;
    #endregion
    
    public UILabel lbTitle;
    public UILabel lbText;
    public UILabel lbOk;
	public UILabel lbCancel;
    private Item item;

    public override void Awake()
    {
        instance = this;

        base.Awake();

        // The captions are read once here, so LocalData.languagePack must be loaded before this
        // Awake runs.
        lbOk.text = LocalData.languagePack.commonDic["ok"];
        lbCancel.text = LocalData.languagePack.commonDic["cancel"];
    }

    public void SetText(string text)
    {
        lbText.text = text;
    }

    public override void In()
    {
        base.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

    public override void Out()
    {
        base.Out();
    }

    public void Confirm(Item item)
    {
        In();
        string tmpName = null;
        StringBuilder sb = new StringBuilder();

        // Equipment takes dpName from the equipmentDataList entry whose name matches. Every entry
        // is scanned, so the last match wins, and the title is empty when none matches. Other
        // categories look up the language pack by itemIndex.
        switch (item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.EQUIPMENT:

                LocalData.equipmentDataList.ForEach(value =>
                {
                    if (value.name.Equals(item.name))
                    {
                        tmpName = value.dpName;
                    }
                });
                break;
            default:
                tmpName = LocalData.languagePack.itemDic[item.itemIndex];
                break;
        }

        sb.Append(tmpName);
        lbTitle.text = sb.ToString();
        
        this.item = item;
    }

    public void Buy()
    {
        Out();

        int gem = MonoSingleton<GemManager>.instance.GetGem();
        // A price equal to the balance is allowed: 10 gems buy a 10-gem item.
        if (gem >= item.gemPrice)
        {
            // A full backpack blocks the purchase only when GetCommonItem returns 0 for this
            // item's index. Otherwise the purchase goes through.
            if (ItemPanalManager.instance.CheckBackpackFull() && (LocalData.instance.GetCommonItem(item.itemIndex) == 0))
            {
                MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);
            }
            else
            {
                // The negative count deducts the price before the item is added.
                MonoSingleton<GemManager>.instance.UpdateCount(-item.gemPrice);
                GameManager.instance.SingleAddItem(item.itemIndex);
                MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.GET_ITEM);

                StartCoroutine(CorDelaySound());
            }
        }
        else
        {
            MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_gem, 1, 0.2f, Color.red);
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);
        }
    }

    IEnumerator CorDelaySound()
    {
        yield return new WaitForSeconds(0.2f);
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.JOMT_BUY);
    }

    public void Cancel()
    {
        Out();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }
}
