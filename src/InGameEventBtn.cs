using UnityEngine;

public class InGameEventBtn : MonoBehaviour
{
    public TweenAlpha ta;

    private void OnClick()
    {
        MonoSingleton<InGameEventScheduleManager>.instance.OnClickedEvent();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.EVENT_LOG_OPEN);
    }

    /// <summary>
    /// from, to and duration are set on every call because Active and Deactive share one tween that
    /// runs in opposite directions.
    /// </summary>
    public void Active()
    {
        ta.ResetToBeginning();
        // The fade-in must not run the finish callback that Deactive left on the shared tween.
        ta.onFinished.Clear();
        ta.from = 0f;
        ta.to = 1f;
        ta.duration = 0.25f;
        ta.Play();
    }

    public void Deactive()
    {
        ta.ResetToBeginning();
        ta.from = 1f;
        ta.to = 0f;
        ta.duration = 0.25f;
        // The object is deactivated when the fade-out finishes, by one callback however often
        // this is called.
        ta.onFinished.Clear();
        ta.onFinished.Add(new EventDelegate(this, "OnFinished"));
        ta.Play();
    }

    public void OnFinished()
    {
        this.gameObject.SetActive(false);
    }
}
