/*
 * Reset button that has the attributes panel reset its point calculation and plays the reset click
 * sound.
 */
using UnityEngine;

public class AttributePanalResetBtn : DefaultBtn {

	void OnClick() {
		AttributesPanalManager.instance.ResetCalculatePoint();

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ATTRIUBUTE_RESET_CLICK);
	}
}
