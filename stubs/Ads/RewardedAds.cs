// Stand-in for the mobile ad network's rewarded video: no ad plays; it finishes at once, watched.
namespace Ads
{
	public static class RewardedAds
	{
		/// <summary>Plays a rewarded ad and calls onFinished with true when it was watched to the end.</summary>
		public static void Show(System.Action<bool> onFinished)
		{
			if (onFinished != null)
				onFinished(true);
		}
	}
}
