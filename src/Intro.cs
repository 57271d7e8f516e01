using System.Collections;
using UnityEngine;

/// <summary>
/// Runs once, on the first launch, after the story: the title comes in and the caution notice
/// (CautionPanalManager, texts set by LanguageManager) is shown once ableCaution is set.
/// </summary>
public class Intro : MonoBehaviour
{
    public static Intro instance;

    /// <summary>
    /// Pause after the story before the caution notice opens.
    /// </summary>
    public float cautionDelay = 1f;

    void Awake()
    {
        instance = this;
    }

    public void IntroStart()
    {
        StartCoroutine(CorIntro());
    }

    IEnumerator CorIntro()
    {
        TitleManager.instance.In();

        yield return new WaitForSeconds(cautionDelay);

        // StoryPanalManager sets ableCaution right after starting the intro.
        if (ShareInternalDataManager.instance.ableCaution)
        {
            ShareInternalDataManager.instance.ableCaution = false;
            CautionPanalManager.instance.In();
        }
    }
}
