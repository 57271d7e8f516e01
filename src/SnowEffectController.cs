using System.Collections;
using UnityEngine;

/// <summary>
/// Winter snowfall. Stopping lets the flakes already falling land (stopTime) before the effect
/// is switched off; ImmediatelyStop and Reset switch it off at once.
/// </summary>
public class SnowEffectController : MonoSingleton<SnowEffectController>
{
    public GameObject objSnow;

    /// <summary>
    /// Seconds the last flakes take to land after the snow stops.
    /// </summary>
    public float stopTime = 2f;

    private IEnumerator corStop = null;

    public override void Init()
    {
        base.Init();
        ImmediatelyStop();
    }

    public void SetActive(bool value)
    {
        StopStop();

        if (value)
        {
            objSnow.SetActive(true);
        }
        else if (objSnow.activeSelf)
        {
            corStop = CorStop();
            StartCoroutine(corStop);
        }
    }

    public void ImmediatelyStop()
    {
        StopStop();
        objSnow.SetActive(false);
    }

    public void Reset()
    {
        ImmediatelyStop();
    }

    IEnumerator CorStop()
    {
        yield return new WaitForSeconds(stopTime);
        objSnow.SetActive(false);
        corStop = null;
    }

    private void StopStop()
    {
        if (corStop != null)
        {
            StopCoroutine(corStop);
            corStop = null;
        }
    }
}
