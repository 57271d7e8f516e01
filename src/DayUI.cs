using UnityEngine;

/// <summary>
/// Top-bar day clock: the round of the day over ShareInternalDataManager.maxDayTime, with the
/// night part of the day (from dayMaxValue on) marked on a second bar.
/// </summary>
public class DayUI : MonoBehaviour
{
	public static DayUI instance;

	public UISprite spBar;
	public UISprite spNightBar;
	public UILabel lbDayTime;

	private int dayMaxValue;
	private int dayTime;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// dayMaxValue is the round at which night starts, so rounds dayMaxValue to maxDayTime are
	/// night: 5 with a 6-round day marks 2 of 6.
	/// </summary>
	public void SetMaxDay(int dayMaxValue)
	{
		this.dayMaxValue = dayMaxValue;

		int maxDayTime = ShareInternalDataManager.instance.maxDayTime;
		spNightBar.fillAmount = maxDayTime > 0 ? (float)(maxDayTime - dayMaxValue + 1) / maxDayTime : 0f;

		UpdateBar();
	}

	public void InitBar(int dayTime)
	{
		SetDayTime(dayTime);
	}

	public void SetDayTime(int dayTime)
	{
		this.dayTime = dayTime;
		UpdateBar();
	}

	/// <summary>
	/// Back to the first round of a day; a new game then sets its own start round.
	/// </summary>
	public void Reset()
	{
		SetDayTime(1);
	}

	private void UpdateBar()
	{
		int maxDayTime = ShareInternalDataManager.instance.maxDayTime;

		spBar.fillAmount = maxDayTime > 0 ? (float)dayTime / maxDayTime : 0f;
		lbDayTime.text = dayTime.ToString() + "/" + maxDayTime.ToString();
		// The clock turns the night colour once night has begun.
		lbDayTime.color = (dayMaxValue > 0 && dayTime >= dayMaxValue) ? new Color(0.6f, 0.7f, 1f) : Color.white;
	}
}
