/*
 * Closes the attributes panel and plays the cancel sound on click, while press feedback is handled
 * by DefaultBtn.
 */
using UnityEngine;

public class AttributesOutBtn : DefaultBtn {

	void OnClick() {
		AttributesPanalManager.instance.Out();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
	}

	void OnPress( bool press ) {
		base.OnPress( press );
	}
}
