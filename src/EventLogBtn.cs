/*
 * Button that opens the event log panel and shows or hides its own root with alpha fades. Clicks
 * do nothing while isAble is false, but OnPress still plays the open sound because it does not
 * check the flag. Deactivate leaves a finish callback on the shared TweenAlpha that hides objRoot,
 * and Activate clears that callback so the next fade-in does not hide the root again.
 */
using UnityEngine;

public class EventLogBtn : MonoBehaviour
{
    public static EventLogBtn instance;

    private UISprite spImg;

    private BoxCollider coll;

    public GameObject objRoot;

    public bool isAble = true;

    void Awake()
    {
        instance = this;
    }

    void OnPress(bool isPress)
    {
        if (isPress)
            MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.EVENT_LOG_OPEN);
    }

    void OnClick()
    {
        if (!isAble)
        {
            return;
        }
        GameManager.instance.RobbyBtnOverlapController(false);
        EventLogPanalManager.instance.In();
    }

    public void Enable()
    {
        TweenAlpha.Begin(gameObject, 0.2f, 1f);
        coll.enabled = true;
    }
    public void Disable()
    {
        TweenAlpha.Begin(gameObject, 0.2f, 0.25f);
        coll.enabled = false;
    }

    public void Activate()
    {
        objRoot.SetActive(true);
        TweenAlpha.Begin(gameObject, 0.25f, 1f);
        var tween = GetComponent<TweenAlpha>();
        if (tween.onFinished.Count != 0)
        {
            tween.onFinished.Clear();
        }
    }

    public void Deactivate()
    {
        TweenAlpha.Begin(gameObject, 0.25f, 0);
        var tween = GetComponent<TweenAlpha>();
        if (tween.onFinished.Count == 0)
        {
            // The delegate finds TweenAlphaEnd by name, so renaming that method stops objRoot from
            // being hidden. The empty-list check keeps repeated calls from adding the callback
            // twice.
            tween.AddOnFinished(new EventDelegate(this, "TweenAlphaEnd"));
        }
    }

    void TweenAlphaEnd()
    {
        objRoot.SetActive(false);
    }
}
