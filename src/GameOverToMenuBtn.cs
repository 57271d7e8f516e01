/*
 * Game-over button that plays a click sound on press and, 0.3 seconds after a click, toggles the
 * dead-to-lobby panel through InOut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverToMenuBtn : DefaultBtn {

    void OnPress(bool isPress)
    {
        base.OnPress(isPress);
        if (isPress)
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    void OnClick()
    {
        StartCoroutine(CorDelay());
    }

    IEnumerator CorDelay()
    {
        yield return new WaitForSeconds(0.3f);
        DeadToRobbyPanalManager.instance.InOut();
    }
}
