/*
 * On click, calls RobbyBtnOverlapController with true, closes the language panel and plays the
 * cancel one-shot sound.
 */
using UnityEngine;

public class LanguageOutBtn : DefaultBtn
{
    private void OnClick()
    {
        GameManager.instance.RobbyBtnOverlapController(true);

        LanguagePanalManager.instance.Out();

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
