/*
 * Toggle for auto exploration, plus fade helpers for the button itself. OnClick flips isAuto,
 * swaps the label text, colour tweens, arrow and blocking background, and starts or stops
 * AutoControllManager. Activate, Deactivate and AlphaTween fade the button, record the request in
 * autoButtonState and clear isAble until their wait ends. While auto mode is on, they record the
 * state but leave the visuals alone.
 */
using UnityEngine;
using System.Collections;

public class AutoBtn : DefaultBtn {
	public static AutoBtn instance;

	public TweenColor tc, tcByLabel;

	public GameObject objBlockBG, objArrow, objTutorialBtn;
	public TweenAlpha taArrow;
	public TweenPosition tpArrow;

	public UIPanel autoPanelBtn;
	int initAutoPanelBtnDepth;

	[HideInInspector]
	public AUTO_BUTTON_STATE autoButtonState;
	
	/// <summary>
	/// Colours are captured in Awake so that turning auto off can restore them after the colour
	/// tweens stop partway.
	/// </summary>
	Color initColor, initColorByLabel;
	[HideInInspector]
	public bool isAuto;
	[HideInInspector]
	public bool isAble = true;

	void Awake() {
		instance = this;

		initColor = tc.GetComponent<UISprite>().color;
		initColorByLabel = tcByLabel.GetComponent<UILabel>().color;

		initAutoPanelBtnDepth = autoPanelBtn.depth;
	}

	void Start() {
		tcByLabel.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["auto_explore_on"];
	}

	public void BringToFront() {
		// Depth toggles between the value cached in Awake and 0.
		autoPanelBtn.depth = initAutoPanelBtnDepth;
	}

	public void SendToBack() {
		autoPanelBtn.depth = 0;
	}

	void OnPress(bool isPress) {
		base.OnPress(isPress);

		if(isPress) {
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	/// <summary>
	/// Public entry for code that needs to toggle auto mode the same way a tap does.
	/// </summary>
	public void Click() {
		OnClick();
	}

	void OnClick() {
		isAuto = !isAuto;
		// Any caution arrow is stopped at once on either toggle.
		CautionArrowManager.instance.ImmediatelyArrowStop();

		if (isAuto) {
			objBlockBG.SetActive(true);

			tc.enabled = tcByLabel.enabled = true;

			tcByLabel.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["auto_explore_off"];

			taArrow.enabled = tpArrow.enabled = true;
			objArrow.SetActive(true);

			objTutorialBtn.SetActive(false);
			AutoControllManager.instance.StartAutoControll();
		} else {
			objBlockBG.SetActive(false);

			tc.enabled = tcByLabel.enabled = false;

			tc.GetComponent<UISprite>().color = initColor;
			tcByLabel.GetComponent<UILabel>().color = initColorByLabel;

			tcByLabel.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["auto_explore_on"];

			taArrow.enabled = tpArrow.enabled = false;
			objArrow.SetActive(false);

			objTutorialBtn.SetActive(true);
			AutoControllManager.instance.StopAutoControll();
		}
	}

	public void AlphaTween() {
		isAble = false;
		autoButtonState = AUTO_BUTTON_STATE.ALPHA_TWEEN;

		// The state and isAble are updated even in auto mode; only the fade is skipped.
		if(isAuto) { return; }

		StartCoroutine(CorAlphaTween());
	}

	/// <summary>
	/// Fades out over 0.5 s, waits 1 s, fades back in, waits 1 s, then sets isAble back, about 2 s
	/// in all.
	/// </summary>
	IEnumerator CorAlphaTween() {
		TweenAlpha.Begin(gameObject, 0.5f, 0f);
		yield return new WaitForSeconds(1f);

		TweenAlpha.Begin(gameObject, 0.5f, 1f);
		yield return new WaitForSeconds(1f);

		isAble = true;
	}

	/// <summary>
	/// value is the fade-in duration in seconds.
	/// </summary>
	public void Activate(float value = 0.5f) {
		isAble = false;
		autoButtonState = AUTO_BUTTON_STATE.ACTIVATE;

		if(isAuto) {
			return;
		}

		TweenAlpha.Begin(this.gameObject, value, 1f);
		StartCoroutine(CorAbleDelay());
	}

	public void Deactivate() {
		isAble = false;
		autoButtonState = AUTO_BUTTON_STATE.DEACTIVATE;

		if (isAuto) {
			return;
		}

		TweenAlpha.Begin(this.gameObject, 0.5f, 0f);
		StartCoroutine(CorAbleDelay());
	}

	public void ImmediatelyActivate() {
		isAble = true;

		autoButtonState = AUTO_BUTTON_STATE.IMMEDIATELY_ACTIVATE;
		if (isAuto) {
			return;
		}

		// Any running alpha tween is stopped first, so it cannot overwrite the alpha set directly
		// below.
		TweenAlpha twAlpha = GetComponent<TweenAlpha>();
		if(twAlpha != null) { twAlpha.enabled = false; }

		this.gameObject.GetComponent<UIWidget>().alpha = 1f;
	}

	public void ImmediatelyDeactivate() {
		isAble = true;

		autoButtonState = AUTO_BUTTON_STATE.IMMEDIATELY_DEACTIVATE;
		if (isAuto) {
			return;
		}

		TweenAlpha twAlpha = GetComponent<TweenAlpha>();
		if(twAlpha != null) { twAlpha.enabled = false; }

		this.gameObject.GetComponent<UIWidget>().alpha = 0f;
	}

	/// <summary>
	/// Shared 1 s wait after Activate and Deactivate before isAble returns to true.
	/// </summary>
	IEnumerator CorAbleDelay() {
		yield return new WaitForSeconds(1f);

		isAble = true;
	}
}
