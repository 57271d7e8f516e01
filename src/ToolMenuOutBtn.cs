/*
 * Closes the tool menu, re-enables the lobby buttons and reactivates all tool buttons, after
 * playing the cancel sound.
 */
using UnityEngine;

public class ToolMenuOutBtn : DefaultBtn {

	public static ToolMenuOutBtn instance;

	void Awake() {
		instance = this;
	}

	void OnPress( bool press ) {
		base.OnPress( press );
	}

	public void OnClick() {
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
		GameManager.instance.RobbyBtnOverlapController( true );
		ToolMenuPanalManager.instance.Out();
		// Tool buttons are re-enabled after the panel is sent out, so the next opening starts with
		// all of them active.
		ToolMenuPanalManager.instance.ActiveAllToolBtn();
	}
}
