using UnityEngine;

/// <summary>
/// Top-bar season clock: seasonTime over ShareInternalDataManager.maxSeasonTime, the season's
/// icon, and the survival day count.
/// </summary>
public class SeasonUI : MonoBehaviour
{
	public static SeasonUI instance;

	public UISprite spBar;
	public UISprite spSeason;
	public UILabel lbSeasonTime;
	public UILabel lbDayCount;

	void Awake()
	{
		instance = this;
	}

	public void InitBar(int seasonTime)
	{
		SetSeasonTime(seasonTime);
	}

	/// <summary>
	/// The icon follows the same quarters as GameManager.UpdateDate: with maxSeasonTime 20,
	/// seasonTime 5 is SUMMER, and 20 folds back to SPRING.
	/// </summary>
	public void SetSeasonTime(int seasonTime)
	{
		int maxSeasonTime = ShareInternalDataManager.instance.maxSeasonTime;

		spBar.fillAmount = maxSeasonTime > 0 ? (float)seasonTime / maxSeasonTime : 0f;
		lbSeasonTime.text = seasonTime.ToString() + "/" + maxSeasonTime.ToString();

		int season = maxSeasonTime >= 4 ? seasonTime / (maxSeasonTime / 4) : 0;
		if (season > 3)
		{
			season = 0;
		}
		spSeason.spriteName = ((SEASON_STATE)season).ToString().ToLower();
	}

	/// <summary>
	/// Korean puts the number first; every other language uses the English order.
	/// </summary>
	public void SetDayCount(int day)
	{
		switch (LocalData.curLanguage)
		{
			case SystemLanguage.Korean:
				lbDayCount.text = day.ToString() + " " + LocalData.languagePack.commonDic["survival_day"];
				break;
			default:
				lbDayCount.text = LocalData.languagePack.commonDic["survival_day"] + " " + day.ToString();
				break;
		}
	}

	/// <summary>
	/// Back to the first round of the first survival day.
	/// </summary>
	public void Reset()
	{
		SetSeasonTime(1);
		SetDayCount(1);
	}
}
