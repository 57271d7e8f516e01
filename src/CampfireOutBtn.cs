/*
 * Closes the campfire panel, re-enables the lobby buttons and reactivates the campfire button.
 * Awake exposes the scene instance through a static field.
 */
using UnityEngine;

public class CampfireOutBtn : DefaultBtn {

	public static CampfireOutBtn instance;

	void Awake() {
		instance = this;
	}

	void OnPress( bool press ) {
		base.OnPress( press );
	}

	public void OnClick() {
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CANCEL );
		GameManager.instance.RobbyBtnOverlapController( true );
		CampfirePanalManager.instance.Out();
		// The campfire button is reactivated only after its panel is sent out.
		CampfireBtn.instance.Activate();
	}
}
