using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Moves the 3D camera. NextTween follows the character's jump to the next land and, when the
/// camera has settled, lets GameManager run the new round (ChangeRoundItem). In battle the camera
/// turns partly toward the monster slot being attacked.
/// </summary>
public class CamTween : MonoBehaviour
{
    public static CamTween instance;

    /// <summary>
    /// Rise of the camera at the top of the jump, and the time of each half.
    /// </summary>
    public float nextHeight = 1f;
    public float nextTime = 0.85f;

    /// <summary>
    /// Share of the full turn toward a target (0 none, 1 looking straight at it).
    /// </summary>
    public float lookWeight = 0.3f;
    public float lookTime = 0.5f;

    private Vector3 initPos;
    private Quaternion initRot;

    private const string nextId = "cam_next";
    private const string lookId = "cam_look";

    void Awake()
    {
        instance = this;

        initPos = transform.localPosition;
        initRot = transform.rotation;
    }

    /// <summary>
    /// Up and back down in 2 × nextTime; a newer call cancels the older one, so only the last
    /// round change is completed.
    /// </summary>
    public void NextTween()
    {
        HOTween.Kill(nextId);
        transform.localPosition = initPos;

        Vector3 upPos = new Vector3(initPos.x, initPos.y + nextHeight, initPos.z);
        HOTween.To(transform, nextTime, new TweenParms()
            .Prop("localPosition", upPos)
            .Ease(EaseType.EaseOutSine)
            .Id(nextId)
            .OnComplete(NextTweenDown));
    }

    private void NextTweenDown()
    {
        HOTween.To(transform, nextTime, new TweenParms()
            .Prop("localPosition", initPos)
            .Ease(EaseType.EaseInOutSine)
            .Id(nextId)
            .OnComplete(NextTweenComplete));
    }

    private void NextTweenComplete()
    {
        // A boss scheduled during this round change is announced first, while gameState is still
        // IN_GAME or ROBBY (the new round may start a battle).
        if (ShareInternalDataManager.instance.bossEffectAble)
        {
            ShareInternalDataManager.instance.bossEffectAble = false;
            GameManager.instance.MakeBoss();
        }

        GameManager.instance.ChangeRoundItem();
    }

    /// <summary>
    /// index is the monster slot (MonsterManager.lookPosRaidMonsterArr).
    /// </summary>
    public void LookAtTarget(int index)
    {
        Transform[] tfLookArr = MonsterManager.instance.lookPosRaidMonsterArr;

        if (index < 0 || index >= tfLookArr.Length)
        {
            return;
        }

        Vector3 from = transform.position;
        Vector3 to = tfLookArr[index].position;
        Vector3 dir = new Vector3(to.x - from.x, to.y - from.y, to.z - from.z);

        if (dir.x == 0f && dir.y == 0f && dir.z == 0f)
        {
            return;
        }

        Quaternion look = Quaternion.Lerp(initRot, Quaternion.LookRotation(dir), lookWeight);

        HOTween.Kill(lookId);
        HOTween.To(transform, lookTime, new TweenParms()
            .Prop("rotation", look.eulerAngles)
            .Ease(EaseType.EaseOutSine)
            .Id(lookId));
    }

    public void NotLookAtTarget()
    {
        HOTween.Kill(lookId);
        HOTween.To(transform, lookTime, new TweenParms()
            .Prop("rotation", initRot.eulerAngles)
            .Ease(EaseType.EaseOutSine)
            .Id(lookId));
    }
}
