/*
 * Animates the two title pieces. In slides them from 16 units apart back to their starting spots,
 * and Out slides them 16 units past each other. Between these, an idle coroutine plays random
 * spins and wobbles. Init records each piece's starting pose. Reset stops the coroutine, kills
 * every tween by the piece's name (used as the tween id), and restores those poses. Every entry
 * point calls Reset first, so old animations never stack.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class TitleManager : MonoSingleton<TitleManager>
{
    public Transform tfPocket, tfSurvival;
    Quaternion rotInitPocket, rotInitSurvival;
    Vector3 posInitPocket, posInitSurvival;
    /// <summary>
    /// Horizontal slide distance, in local units, used by In and Out.
    /// </summary>
    const float interval = 16f;

    public override void Init()
    {
        base.Init();
        rotInitPocket = tfPocket.localRotation;
        rotInitSurvival = tfSurvival.localRotation;

        posInitPocket = tfPocket.localPosition;
        posInitSurvival = tfSurvival.localPosition;
    }

    private void Start()
    {
        StartIdle();
    }

    private void Reset()
    {
        StopAllCoroutines();
        // Tweens are tagged with each transform's name, so killing by name stops exactly the
        // tweens started here.
        HOTween.Kill(tfPocket.name);
        HOTween.Kill(tfSurvival.name);
        tfPocket.localRotation = rotInitPocket;
        tfSurvival.localRotation = rotInitSurvival;

        tfPocket.localPosition = posInitPocket;
        tfSurvival.localPosition = posInitSurvival;
    }

    private void StartIdle()
    {
        Reset();
        StartCoroutine(CorIdle());
    }

    public void In()
    {
        Reset();

        Vector3 pos;
        pos = posInitPocket;
        // Pocket starts 16 units left and Survival 16 units right, and both tween back to their
        // initial positions.
        pos.x = pos.x - interval;
        tfPocket.localPosition = pos;
        pos = posInitSurvival;
        pos.x = pos.x + interval;
        tfSurvival.localPosition = pos;

        HOTween.To(tfPocket, 1f, new TweenParms().Prop("localPosition", posInitPocket, false).Ease(EaseType.EaseOutExpo).Id(tfPocket.name));
        // Idle restarts only after Survival's slide-in completes. Out does not restart it.
        HOTween.To(tfSurvival, 1f, new TweenParms().Prop("localPosition", posInitSurvival, false).Ease(EaseType.EaseOutExpo).Id(tfSurvival.name).OnComplete(() => { InComplete(); }));

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.TITLE);
    }

    private void InComplete()
    {
        StartCoroutine(CorIdle());
    }

    public void Out()
    {
        Reset();

        Vector3 pos = posInitPocket;
        // The reverse of In: Pocket ends 16 units right and Survival 16 units left of where they
        // started.
        pos.x = pos.x + interval;
        Vector3 pos2 = posInitSurvival;
        pos2.x = pos2.x - interval;
        HOTween.To(tfPocket, 1f, new TweenParms().Prop("localPosition", pos, false).Ease(EaseType.EaseOutExpo).Id(tfPocket.name));
        HOTween.To(tfSurvival, 1f, new TweenParms().Prop("localPosition", pos2, false).Ease(EaseType.EaseOutExpo).Id(tfSurvival.name));

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.TITLE);
    }

    private IEnumerator CorIdle()
    {
        bool flag = true;
        int rand = 0;
        int mainRand = 0;
        while (true)
        {
            // Each cycle picks one of three moves. Random.Range on ints excludes its maximum, so
            // mainRand is 0 to 2 and rand is one of -2, -1, 0, 1.
            mainRand = Random.Range(0, 3);
            switch (mainRand)
            {
                case 0:
                    rand = Random.Range(-2, 2);
                    // A rand of 0 re-rolls at once, skipping both the wait and the flag toggle.
                    if (rand == 0) continue;
                    // Relative spin about x of 720 × rand degrees over |rand| × 2 seconds. For
                    // example, rand = -2 gives -1440° over 4 s.
                    HOTween.To(tfPocket, Mathf.Abs(rand) * 2f, new TweenParms().Prop("rotation", new Vector3(360 * rand * 2, 0, 0), true).Ease(EaseType.EaseInOutSine).Id(tfPocket.name));
                    rand = Random.Range(-2, 2);
                    if (rand == 0) continue;
                    HOTween.To(tfSurvival, Mathf.Abs(rand) * 2f, new TweenParms().Prop("rotation", new Vector3(360 * rand * 2, 0, 0), true).Ease(EaseType.EaseInOutSine).Id(tfSurvival.name));
                    break;
                case 1:
                    // flag flips after every completed cycle, so this case spins Pocket and
                    // Survival in turn, 360 × rand degrees each time.
                    if (flag)
                    {
                        rand = Random.Range(-2, 2);
                        if (rand == 0) continue;
                        HOTween.To(tfPocket, Mathf.Abs(rand) * 2f, new TweenParms().Prop("rotation", new Vector3(360 * rand, 0, 0), true).Ease(EaseType.EaseInOutSine).Id(tfPocket.name));
                    }
                    else
                    {
                        rand = Random.Range(-2, 2);
                        if (rand == 0) continue;
                        HOTween.To(tfSurvival, Mathf.Abs(rand) * 2f, new TweenParms().Prop("rotation", new Vector3(360 * rand, 0, 0), true).Ease(EaseType.EaseInOutSine).Id(tfSurvival.name));
                    }
                    break;
                case 2:
                    rand = Random.Range(-2, 2);
                    if (rand == 0) continue;
                    // Survival wobbles 15° about z. There are |rand| × 2 yoyo loops of |rand| / 2
                    // seconds each. For rand = -2, that is 4 loops of 1 s.
                    HOTween.To(tfSurvival, Mathf.Abs(rand) / 2f, new TweenParms().Prop("rotation", new Vector3(0, 0, 15f), true).Loops(Mathf.Abs(rand) * 2, LoopType.YoyoInverse).Ease(EaseType.EaseInOutSine).Id(tfSurvival.name));
                    break;
            }
            // The pause uses the last rand rolled. In case 0 that is Survival's, giving 6 or 7
            // seconds.
            yield return new WaitForSeconds(5f + Mathf.Abs(rand));
            flag = !flag;
        }
    }
}
