/*
 * On click, calls RobbyBtnOverlapController with true, closes the settings panel and plays the
 * cancel one-shot sound.
 */
using UnityEngine;

public class SettingOutBtn : DefaultBtn
{
    private void OnClick()
    {
        GameManager.instance.RobbyBtnOverlapController(true);

        SettingPanalManager.instance.Out();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);

        return;
    }



	//-- Event Methods ----------------------
    private void OnPress(bool press)
    {
        // Press feedback is left to DefaultBtn.
        base.OnPress(press);
    }
}
