using UnityEngine;

/// <summary>
/// Online services: the rewarded ad behind the ad button. A watched ad pays the 10 gems its
/// button advertises and starts the button's cooldown again.
/// </summary>
public class ServicesManager : MonoSingleton<ServicesManager>
{
	private const int adRewardGem = 10;

	public void ShowRewardedAd()
	{
		Ads.RewardedAds.Show(OnRewardedAdFinished);
	}

	/// <summary>
	/// An ad closed early pays nothing and leaves the button available.
	/// </summary>
	private void OnRewardedAdFinished(bool watched)
	{
		if (!watched)
			return;

		MonoSingleton<GemManager>.instance.UpdateCount(adRewardGem);
		MonoSingleton<ADS_Manager>.instance.Restart();
	}
}
