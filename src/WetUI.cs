using UnityEngine;

/// <summary>
/// Wetness (or, in winter, cold) badge: shown while LocalData.wetCount is above zero, with the
/// count as a percentage (it is capped at 100).
/// </summary>
public class WetUI : MonoBehaviour
{
	public static WetUI instance;

	public GameObject objRoot;
	public UISprite spIcon;
	public UILabel lbCount;

	void Awake()
	{
		instance = this;
	}

	public void SetActive(bool able, int wetCount)
	{
		objRoot.SetActive(able);

		lbCount.text = wetCount.ToString() + "%";
		spIcon.fillAmount = wetCount / 100f;
	}

	/// <summary>
	/// The icon sprite is the state's lower-case name, "wet" or "cold".
	/// </summary>
	public void ChangeIcon(WET_UI_ICON_STATE state)
	{
		spIcon.spriteName = state.ToString().ToLower();
	}

	public void Reset()
	{
		SetActive(false, 0);
		ChangeIcon(WET_UI_ICON_STATE.WET);
	}
}
