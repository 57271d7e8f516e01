/*
 * Shows the donation offer and, once the store reports a paid purchase, swaps it for the thanks
 * label. In and Out also switch the gem depth between its min and max settings.
 */
using UnityEngine;

/// <summary>
/// Donation panel. Buy asks the store; only a paid answer records the donation
/// (LocalData.DonateSuccess) and shows the thanks text instead of the offer.
/// </summary>
public class PurchasePanalManager : DefaultPanal
{
    public static PurchasePanalManager instance;

    public UILabel lbTitle;
    public UILabel lbDonate;
    public UILabel lbBuy;
    public UILabel lbThanks;

    private const string productId = "donate";

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    public void SetText(string title, string donate, string buy, string thanks)
    {
        lbTitle.text = title;
        lbDonate.text = donate;
        lbBuy.text = buy;
        lbThanks.text = thanks;
    }

    public override void In()
    {
        base.In();

        // Refreshed on every opening, so a donation recorded earlier shows the thanks text instead
        // of the offer.
        UpdateDonated();

        MonoSingleton<GemDepthController>.instance.SetMinDepth();
    }

    public override void Out()
    {
        base.Out();

        MonoSingleton<GemDepthController>.instance.SetMaxDepth();
    }

    public void Buy()
    {
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);

        Billing.Store.Purchase(productId, OnPurchased);
    }

    void OnPurchased(bool paid)
    {
        // A false answer only logs, leaving the offer visible and nothing recorded.
        if (!paid)
        {
            Debug.Log("purchase not completed");
            return;
        }

        // Recorded before the refresh so UpdateDonated reads LocalData.donated as true and hides
        // the offer.
        LocalData.instance.DonateSuccess();
        UpdateDonated();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.GET_ITEM);
    }

    void UpdateDonated()
    {
        // The donate and buy labels are visible exactly when the thanks label is not.
        lbDonate.gameObject.SetActive(!LocalData.donated);
        lbBuy.gameObject.SetActive(!LocalData.donated);
        lbThanks.gameObject.SetActive(LocalData.donated);
    }
}
