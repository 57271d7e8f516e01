/*
 * Advances the game to the next round. A click records a map explore, sets the auto-explore state
 * to moving-next-round and calls ChangeRound, while isAble blocks clicks during fades. A caution
 * arrow pointing at this button is scheduled after it becomes usable again, and the click stops
 * both the pending arrow and any arrow already shown.
 */
using UnityEngine;
using System.Collections;

public class NextBtn : DefaultBtn {

	public static NextBtn instance;
	/// <summary>
	/// Holds the single running CorArrowTween, so starting a new one or clicking can stop the
	/// previous one.
	/// </summary>
	private Coroutine corArrowTween;

	public UILabel lbTextName;

	void Start() {
		lbTextName.text = LocalData.languagePack.commonDic["move"];
	}

	void Awake() {
		instance = this;
	}

	public bool isAble = true;

	void OnPress( bool isPress ) {
		base.OnPress( isPress );
		if ( isPress ) {
			MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CLICK );
		}
	}

	/// <summary>
	/// Public entry that runs the same click logic, including the isAble check.
	/// </summary>
	public void Click() {
		OnClick();
	}

	void OnClick() {
		if ( ! this.isAble ) {
			return;
		}
		GameManager.instance.RobbyBtnOverlapController( false );
		LocalData.instance.UpdateMapExploreCount( ShareInternalDataManager.instance.mapState );
		ShareInternalDataManager.instance.gameStateByAutoExplore = GAME_STATE_BY_AUTO_EXPLORE.IN_GAME_TO_MOVING_NEXT_ROUND;
		GameManager.instance.ChangeRound();

		// Stopping the coroutine prevents an arrow that is still waiting in its 1.5 s delay from
		// appearing after the round has changed.
		if ( this.corArrowTween != null ) {
			StopCoroutine( this.corArrowTween );
		}
		CautionArrowManager.instance.ImmediatelyArrowStop();
	}

	public void AlphaTween() {
		this.isAble = false;
		StartCoroutine( CorAlphaTween() );
	}

	/// <summary>
	/// Fades out over 0.5 s, waits 1 s, fades back in and waits another 1 s. Only after about 2 s
	/// is the button clickable again and the arrow scheduled.
	/// </summary>
	IEnumerator CorAlphaTween() {
		TweenAlpha.Begin( this.gameObject, 0.5f, 0f, 0f );
		yield return new WaitForSeconds( 1f );
		TweenAlpha.Begin( this.gameObject, 0.5f, 1f, 0f );
		yield return new WaitForSeconds( 1f );
		this.isAble = true;
		if ( this.corArrowTween != null ) {
			StopCoroutine( this.corArrowTween );
		}
		this.corArrowTween = StartCoroutine( CorArrowTween() );
	}

	/// <summary>
	/// The fade-in starts at once, but clicks stay blocked for 1 s by CorAbleDelay, which then
	/// schedules the arrow.
	/// </summary>
	public void Activate() {
		TweenAlpha.Begin( this.gameObject, 0.5f, 1f, 0f );
		this.isAble = false;
		StartCoroutine( CorAbleDelay() );
	}

	public void Deactivate() {
		this.isAble = false;
		TweenAlpha.Begin( this.gameObject, 0.5f, 0f, 0f );
		StartCoroutine( CorAbleDelayByDeactivate() );
	}

	IEnumerator CorAbleDelay() {
		yield return new WaitForSeconds( 1f );
		this.isAble = true;
		if ( this.corArrowTween != null ) {
			StopCoroutine( this.corArrowTween );
		}
		this.corArrowTween = StartCoroutine( CorArrowTween() );
	}

	/// <summary>
	/// isAble is set back to true 1 s after fading out, even though the button stays invisible. No
	/// arrow is scheduled on this path.
	/// </summary>
	IEnumerator CorAbleDelayByDeactivate() {
		yield return new WaitForSeconds( 1f );
		this.isAble = true;
	}

	/// <summary>
	/// The arrow is shown only when it is not sunset and the day state is NORMAL. Otherwise the
	/// coroutine ends without showing it.
	/// </summary>
	IEnumerator CorArrowTween() {
		if ( ! ShareInternalDataManager.instance.isSunset && LocalData.curSeasonData.dayState == DAY_STATE.NORMAL ) {
			yield return new WaitForSeconds( 1.5f );
			CautionArrowManager.instance.AbleArrow( CAUTION_ARROW_DIRECTION.ARROW_RIGHT_DOWN, CAUTION_ARROW_STATE.NEXT_BTN, 0 );
		}
	}
}
