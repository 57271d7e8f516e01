/*
 * Closes the shop panel and its confirm popup, clears the current item's focus, re-enables the
 * lobby buttons and plays the cancel sound. Its top graphic tweens 10 units up on press and back
 * on release.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class JOMT_OutBtn : MonoBehaviour {

	public Transform tfTop;
	private Vector3 destPos = new Vector3( 0f, 10f, 0f );

	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		JOMT_PanalManager.instance.Out();
		JOMT_ItemConfirmPanalManager.instance.Out();
		// The current item's focus is cleared here too, so reopening the shop shows no slot still
		// highlighted.
		JOMT_PanalManager.instance.OutCurrentJOMT_Item();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	/// <summary>
	/// Both branches kill the previous tween by this object's name first, then start a 0.1 s tween
	/// under the same id.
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
