/*
 * On start, plays a scripted two-speaker intro conversation only when LocalData.isFirst is set,
 * and otherwise destroys itself at once. Each line plays a speech-bubble sound, shows entry n of
 * introConversationList in bubble A or B, then waits before the next line. After the last line,
 * Next removes this object, clears and saves the first-run flag, starts the intro and sets
 * ableCaution.
 */
using UnityEngine;
using System.Collections;

public class StoryPanalManager : MonoSingleton<StoryPanalManager>
{
    public bool isAble;

    /// <summary>
    /// Base bubble display time; the two longer lines use time * 1.5 = 2.7 seconds, which is why
    /// their following waits are 3 seconds instead of 2.
    /// </summary>
    private float time = 1.8f;

    #region Init

    public override void Init()
    {
        base.Init();
    }

    #endregion

    #region Mono

    void Start()
    {
        if (LocalData.isFirst)
        {
            StartCoroutine(CorStoryOn());
        }
        else
        {
            Destroy(gameObject);
        }
    }

    #endregion

    IEnumerator CorStoryOn()
    {    
        yield return new WaitForSeconds(1.0f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        // Entries 0 through 6 are read, so the list needs at least seven items or the coroutine
        // stops with an index error before Next runs.
        SpeechBubbleForA.instance.ActiveMessage(LocalData.languagePack.introConversationList[0], 0.3f, time);
        yield return new WaitForSeconds(2.0f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        SpeechBubbleForB.instance.ActiveMessage(LocalData.languagePack.introConversationList[1], 0.3f, time);
        yield return new WaitForSeconds(2.0f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        SpeechBubbleForA.instance.ActiveMessage(LocalData.languagePack.introConversationList[2], 0.3f, time * 1.5f);
        yield return new WaitForSeconds(3.0f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        SpeechBubbleForB.instance.ActiveMessage(LocalData.languagePack.introConversationList[3], 0.3f, time * 1.5f);
        yield return new WaitForSeconds(3.0f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        SpeechBubbleForA.instance.ActiveMessage(LocalData.languagePack.introConversationList[4], 0.3f, time);
        yield return new WaitForSeconds(2.0f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        SpeechBubbleForB.instance.ActiveMessage(LocalData.languagePack.introConversationList[5], 0.3f, time);
        yield return new WaitForSeconds(2.5f);

        AudioManager.instance.OneShot(SOUND_ONESHOT.SPEECH_BUBBLE);
        SpeechBubbleForB.instance.ActiveMessage(LocalData.languagePack.introConversationList[6], 0.3f, time);
        yield return new WaitForSeconds(2.0f);

        Next();
    }

    void Next()
    {
        // Destroy only takes effect at the end of the frame, so the remaining calls in Next still
        // run.
        Destroy(gameObject);
        IntroStoryBlock();
        Intro.instance.IntroStart();
        ShareInternalDataManager.instance.ableCaution = true;
    }

    void IntroStoryBlock()
    {
        // Saving the cleared flag keeps Start from replaying the story on later launches.
        LocalData.isFirst = false;
        LocalData.instance.SaveIsFirst();
    }
}
