using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the camera rig (this transform) around its rest position: a short jolt for the
/// character's hit, a stronger one when she is hurt, a long rumble when a boss appears.
/// Reposition stops any shake and puts the rig back.
/// </summary>
public class Shake : MonoSingleton<Shake>
{
    private Vector3 initPos;
    private IEnumerator corShake = null;

    public override void Init()
    {
        base.Init();
        initPos = transform.localPosition;
    }

    public void Attack()
    {
        StartShake(0.15f, 0.08f);
    }

    public void Once()
    {
        StartShake(0.3f, 0.15f);
    }

    public void BossAppear()
    {
        StartShake(1.5f, 0.25f);
    }

    public void Reposition()
    {
        if (corShake != null)
        {
            StopCoroutine(corShake);
            corShake = null;
        }

        transform.localPosition = initPos;
    }

    private void StartShake(float duration, float power)
    {
        Reposition();
        corShake = CorShake(duration, power);
        StartCoroutine(corShake);
    }

    /// <summary>
    /// Random offsets on x and y that fade out linearly over the duration.
    /// </summary>
    IEnumerator CorShake(float duration, float power)
    {
        float time = 0f;

        while (time < duration)
        {
            float p = power * (1f - time / duration);
            transform.localPosition = new Vector3(
                initPos.x + Random.Range(-p, p),
                initPos.y + Random.Range(-p, p),
                initPos.z);

            yield return null;
            time += Time.deltaTime;
        }

        transform.localPosition = initPos;
        corShake = null;
    }
}
