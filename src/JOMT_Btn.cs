/*
 * Opens the shop panel on click and plays the info sound on press, but only while isAble is set.
 * Reset sets isAble back to true.
 */
using UnityEngine;

public class JOMT_Btn : MonoBehaviour {

	public static JOMT_Btn instance;

	public bool isAble = true;

	private void Awake() {
		instance = this;
	}

	public void Reset() {
		isAble = true;
	}

	void OnPress(bool press) {
		if ( press ) {
			MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.OPEN_INFO );
		}
	}

	void OnClick() {
		// While isAble is false, the click neither changes the lobby buttons nor opens the panel.
		if ( ! isAble ) {
			return;
		}
		GameManager.instance.RobbyBtnOverlapController( false );
		JOMT_PanalManager.instance.In();
	}
}
