/*
 * Lobby button that moves the game to the farm map and fades its root in or out. A click does
 * nothing while isAble is false. Otherwise it sets mapState to FARM and then starts the
 * lobby-to-farm transition, so mapState already reads FARM when RobbyToFarm runs. Deactivate hides
 * objRoot through a finish callback on the TweenAlpha, and Activate removes that callback again.
 */
using UnityEngine;

public class FarmBtn : MonoBehaviour
{
    public static FarmBtn instance;

    public BoxCollider coll;

    public GameObject objRoot;

    public UILabel lbText;

    public bool isAble = true;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The language pack must already be loaded when Start runs.
        lbText.text = LocalData.languagePack.commonDic["farm"];   
    }

    void OnPress(bool press)
    {
        if(press)MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_INFO);
    }

    void OnClick()
    {
        if (!isAble)
        {
            return;
        }
        GameManager.instance.RobbyBtnOverlapController(false);
        ShareInternalDataManager.instance.mapState = MAP_STATE.FARM;
        GameManager.instance.RobbyToFarm();
    }

    public void SetActive(bool value)
    {
        // Unlike Activate, this switches the whole button object at once, with no fade, and leaves
        // objRoot as it is.
        gameObject.SetActive(value);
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
            tween.AddOnFinished(new EventDelegate(this, "TweenAlphaEnd"));
        }
    }

    void TweenAlphaEnd()
    {
        objRoot.SetActive(false);
    }
}
