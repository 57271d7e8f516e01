using UnityEngine;

/// <summary>
/// Raid countdown: the rounds left before the next wolf raid (LocalData.curRaidData.x) over the
/// countdown it started from (curRaidData.z). Hidden while a raid is being fought.
/// </summary>
public class RaidUI : MonoSingleton<RaidUI>
{
	public GameObject objRoot;
	public UISprite spGauge;
	public UILabel lbCount;

	public void SetActive(bool able)
	{
		objRoot.SetActive(able);
	}

	/// <summary>
	/// The gauge empties as the raid nears: 3 of 12 rounds left fills a quarter. The last three
	/// rounds show in red, when the raid warnings are spoken.
	/// </summary>
	public void SetRaid(int remain, int max)
	{
		spGauge.fillAmount = max > 0 ? (float)remain / max : 0f;
		lbCount.text = remain.ToString();
		lbCount.color = remain <= 3 ? Color.red : Color.white;
	}

	public void Reset()
	{
		SetActive(true);
		SetRaid(0, 0);
	}
}
