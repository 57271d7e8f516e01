/*
 * Closes the character info panel, re-enables the lobby buttons and plays the cancel sound. On
 * press, the top graphic animates between local zero and (0, 10, 0) over 0.1 s.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CharacterOutBtn : MonoSingleton<CharacterOutBtn> {

	public Transform tfTop;
	private Vector3 destPos = new Vector3( 0f, 10f, 0f );

	public override void Init() {
		base.Init();
	}

	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		CharacterInfoPanalManager.instance.Out();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	/// <summary>
	/// Press snaps to zero and tweens up to destPos. Release snaps to destPos and tweens back to
	/// zero. Each snap fixes the start point after an interrupted tween.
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
