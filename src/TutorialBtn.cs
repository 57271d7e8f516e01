using UnityEngine;

/// <summary>
/// Small "?" button that opens the help card for its state (a hero on the menu's character
/// buttons, or a camp object) in TutorialConfirmPanalManager.
/// </summary>
public class TutorialBtn : MonoBehaviour
{
	public TUTORIAL_STATE state = TUTORIAL_STATE.NONE;

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_INFO);
		}
	}

	/// <summary>
	/// NONE has no card, so a button whose state was never set does nothing.
	/// </summary>
	void OnClick()
	{
		if (state == TUTORIAL_STATE.NONE)
			return;

		TutorialConfirmPanalManager.instance.UpdateInfo(state, BUFF_KIND.NORMAL);
		TutorialConfirmPanalManager.instance.In();
	}
}
