using System.Collections;
using UnityEngine;

/// <summary>
/// The sleep screen: the camp fades out, the hour slept to is shown, and the camp fades back in.
/// Clicks are blocked meanwhile; at the end GameManager applies the slept round (SleepEnd).
/// </summary>
public class TimeSleep : MonoBehaviour
{
    public static TimeSleep instance;

    /// <summary>
    /// The dark cover, an NGUI panel faded with TweenAlpha.
    /// </summary>
    public GameObject objTargetPanal;
    /// <summary>
    /// Shows the hour slept to as dayTime / maxDayTime.
    /// </summary>
    public UILabel lbTime;

    public float fadeTime = 0.5f;
    public float holdTime = 1f;

    private IEnumerator corSleep = null;

    void Awake()
    {
        instance = this;
        objTargetPanal.SetActive(false);
    }

    public void Active(int dayTime)
    {
        if (corSleep != null)
        {
            StopCoroutine(corSleep);
        }

        corSleep = CorSleep(dayTime);
        StartCoroutine(corSleep);
    }

    IEnumerator CorSleep(int dayTime)
    {
        BlockingClickPanal.instance.SetActive(true);

        lbTime.text = dayTime.ToString() + " / " + ShareInternalDataManager.instance.maxDayTime.ToString();
        objTargetPanal.SetActive(true);
        TweenAlpha.Begin(objTargetPanal, fadeTime, 1f);
        yield return new WaitForSeconds(fadeTime + holdTime);

        TweenAlpha.Begin(objTargetPanal, fadeTime, 0f);
        yield return new WaitForSeconds(fadeTime);
        objTargetPanal.SetActive(false);

        BlockingClickPanal.instance.SetActive(false);
        corSleep = null;

        // A boss scheduled by this sleep is announced in the camp before the slept round is
        // applied (a raid may start then).
        if (ShareInternalDataManager.instance.bossEffectAble)
        {
            ShareInternalDataManager.instance.bossEffectAble = false;
            GameManager.instance.MakeBoss();
        }

        GameManager.instance.SleepEnd();
    }
}
