/*
 * Closes the tool menu popup, cancels its pending action and re-enables the colliders of the
 * underlying tool menu.
 */
using UnityEngine;

public class ToolMeunPopOutBtn : DefaultBtn {

	public static ToolMeunPopOutBtn instance;

	void Awake() {
		instance = this;
	}

	void OnPress( bool press ) {
		base.OnPress( press );
	}

	public void OnClick() {
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
		ToolMenuPopPanalManager.instance.Out();
		ToolMenuPopPanalManager.instance.Cancel();
		// The tool menu's colliders are switched back on last, after the popup has been closed and
		// cancelled.
		ToolMenuPanalManager.instance.SetColliderAll( true );
	}
}
