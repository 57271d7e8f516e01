using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The sun-and-moon dial in the sky. It turns half a circle over the day (dayTime 1 to
/// dayMaxValue - 1) and the other half over the night (dayMaxValue to maxDayTime), so the moon is
/// up at night. It is hidden while it rains.
/// </summary>
public class DayRotate : MonoSingleton<DayRotate>
{
    public GameObject objDial;

    public float moveTime = 1f;

    /// <summary>
    /// Angle of the dial in degrees, 0 to 360 over one day.
    /// </summary>
    private float curAngle = 0f;
    private Quaternion initRot;

    private const string tweenId = "day_rotate";

    public override void Init()
    {
        base.Init();
        initRot = objDial.transform.localRotation;
    }

    /// <summary>
    /// isFirst places the dial at once (entering the camp); otherwise it turns forward to the
    /// new hour.
    /// </summary>
    public void Move(int dayMaxValue, int dayTime, bool isFirst)
    {
        float angle = GetAngle(dayMaxValue, dayTime);

        HOTween.Kill(tweenId);

        if (isFirst)
        {
            objDial.transform.localRotation = initRot;
            objDial.transform.Rotate(0f, 0f, -angle, Space.Self);
        }
        else
        {
            float delta = angle - curAngle;
            if (delta < 0f)
            {
                delta += 360f;
            }

            // Starts from the last hour exactly, even when the previous turn was cut short.
            objDial.transform.localRotation = initRot;
            objDial.transform.Rotate(0f, 0f, -curAngle, Space.Self);

            HOTween.To(objDial.transform, moveTime, new TweenParms()
                .Prop("localRotation", new Vector3(0f, 0f, -delta), true)
                .Ease(EaseType.EaseInOutSine)
                .Id(tweenId));
        }

        curAngle = angle;
    }

    public void SetActive(bool value)
    {
        objDial.SetActive(value);
    }

    private float GetAngle(int dayMaxValue, int dayTime)
    {
        int maxDayTime = ShareInternalDataManager.instance.maxDayTime;

        if (dayTime < dayMaxValue)
        {
            return 180f * dayTime / dayMaxValue;
        }

        int nightLength = System.Math.Max(1, maxDayTime - dayMaxValue + 1);
        return 180f + 180f * (dayTime - dayMaxValue + 1) / nightLength;
    }
}
