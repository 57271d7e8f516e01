/*
 * Opens the map panel from the lobby while isAble is true, then runs and clears any one-shot
 * callbacks in onFinished. Activate turns the lobby button root on before the inherited fade.
 * Deactivate runs the inherited fade and switches the root off when the fade finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenMapBtn : GoToBaseBtn {

	public static OpenMapBtn instance;

	public UILabel lbTextName;

	private TweenAlpha ta;

	void Awake() {
		instance = this;
		ta = GetComponent<TweenAlpha>();
		lbTextName.text = LocalData.languagePack.commonDic[ "explore" ];
	}

	public bool isAble = true;

	void OnPress( bool isPress ) {
		base.OnPress( isPress );
		if ( isPress ) {
			MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CLICK );
		}
	}

	/// <summary>
	/// Callbacks added here run once on the next successful click and are then removed.
	/// </summary>
	[HideInInspector]
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void OnClick() {
		if ( ! this.isAble ) {
			return;
		}
		GameManager.instance.RobbyBtnOverlapController( false );
		MapPanalManager.instance.In();

		
		// The list is cleared after executing, so each registered callback fires for one click
		// only.
		if ( this.onFinished.Count > 0 ) {
			EventDelegate.Execute( this.onFinished );
			this.onFinished.Clear();
		}
	}

	/// <summary>
	/// Clearing the tween callbacks cancels a pending DeactivateFinished, which would otherwise
	/// switch the lobby root off after this activation.
	/// </summary>
	public new void Activate() {
		if ( this.tweenAlpha != null ) {
			this.tweenAlpha.onFinished.Clear();
		}
		GameManager.instance.objRobbyBtnRoot.SetActive( true );
		base.Activate();
	}

	/// <summary>
	/// The callback list is cleared before adding, so only one DeactivateFinished is registered and
	/// it runs when the inherited fade ends.
	/// </summary>
	public new void Deactivate() {
		base.Deactivate();
		this.tweenAlpha.onFinished.Clear();
		this.tweenAlpha.AddOnFinished( new EventDelegate( this, "DeactivateFinished" ) );
	}

	private void DeactivateFinished() {
		GameManager.instance.objRobbyBtnRoot.SetActive( false );
	}
}
