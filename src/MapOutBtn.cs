/*
 * Closes the map panel and re-enables the lobby buttons. The click path also plays the cancel
 * sound, and the top graphic animates between zero and 10 units up on y.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MapOutBtn : MonoSingleton<MapOutBtn> {

	public Transform tfTop;
	private Vector3 destPos = new Vector3( 0f, 10f, 0f );

	public override void Init() {
		base.Init();
	}

	/// <summary>
	/// Does the same as a click but without the cancel sound, for closing the map from code.
	/// </summary>
	public void Cancel() {
		GameManager.instance.RobbyBtnOverlapController( true );
		MapPanalManager.instance.Out();
	}

	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		MapPanalManager.instance.Out();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	/// <summary>
	/// The tween id is this object's name, so Kill removes only this button's own unfinished tween
	/// before the new one starts.
	/// </summary>
	void OnPress( bool isPress ) {
		if ( isPress ) {
			this.tfTop.localPosition = Vector3.zero;
			HOTween.Kill( this.name );
			HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", this.destPos ).Id( this.name ) );
		}
		else {
			this.tfTop.localPosition = this.destPos;
			HOTween.Kill( this.name );
			HOTween.To( this.tfTop, 0.1f, new TweenParms().Prop( "localPosition", Vector3.zero ).Id( this.name ) );
		}
	}
}
