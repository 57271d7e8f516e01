using UnityEngine;

/// <summary>
/// Camp button that sleeps through one round (GameManager.Sleep; the round ends in
/// GameManager.SleepEnd once the sleep transition is over). Shown only in the camp outside a raid.
/// </summary>
public class SleepBtn : DefaultBtn
{
	public static SleepBtn instance;

	public GameObject objRoot;

	public bool isAble = true;

	/// <summary>
	/// False from Deactivate to Activate: the hidden button takes no clicks even when
	/// RobbyBtnOverlapController sets isAble.
	/// </summary>
	private bool isActive = true;

	void Awake()
	{
		instance = this;
	}

	void OnPress(bool isPress)
	{
		base.OnPress(isPress);
		if (isPress)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	void OnClick()
	{
		if (!isAble || !isActive)
			return;

		// The camp sits behind the menu and other screens; the button only works in the camp.
		if (ShareInternalDataManager.instance.gameState != GAME_STATE.ROBBY)
			return;

		Go();
	}

	/// <summary>
	/// What a click does in the camp; RobbyToMenuBtn goes to the menu instead.
	/// </summary>
	protected virtual void Go()
	{
		GameManager.instance.Sleep();
	}

	/// <summary>
	/// Clears a hide left by an earlier Deactivate, so a fade-out still finishing cannot switch
	/// objRoot off after this fade-in.
	/// </summary>
	public void Activate()
	{
		isActive = true;
		objRoot.SetActive(true);
		TweenAlpha ta = TweenAlpha.Begin(gameObject, 0.25f, 1f);
		ta.onFinished.Clear();
	}

	public void Deactivate()
	{
		isActive = false;
		TweenAlpha ta = TweenAlpha.Begin(gameObject, 0.25f, 0f);
		ta.onFinished.Clear();
		ta.AddOnFinished(new EventDelegate(this, "TweenAlphaEnd"));
	}

	void TweenAlphaEnd()
	{
		objRoot.SetActive(false);
	}
}
