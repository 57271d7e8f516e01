/*
 * Shared behaviour for the map destination buttons. Subclasses set
 * ShareInternalDataManager.mapState and then call OnClick. OnClick counts an exploration for that
 * map, starts the lobby-to-game transition, closes the map panel and sets the guide. OnPress
 * animates the tfTop child with a HOTween keyed by the object's name. BossAppear flies a boss mark
 * in from far off-screen.
 */
using UnityEngine;
using Holoville.HOTween;

public class GoToBaseBtn : MonoBehaviour {

    public Transform tfTop;

    [HideInInspector]
    public TweenAlpha tweenAlpha;

    private Vector3 initPos = new Vector3(-500f, 2500f, 0f);
    private Vector3 initScale = new Vector3(60f, 60f, 1f);
    private Vector3 destPos = new Vector3(0f, 15f, 0f);


    //클릭
    public virtual void OnClick()
    {
        LocalData.instance.UpdateMapExploreCount(ShareInternalDataManager.instance.mapState);

        GameManager.instance.RobbyToInGame();

        MapPanalManager.instance.Out();

        // The guide flag is true only when a boss can appear and the event is not a raid; both
        // other cases pass false.
        if (MonoSingleton<InGameEventScheduleManager>.instance.bossAble)
        {
            if (MonoSingleton<InGameEventScheduleManager>.instance.IsRaid())
            {
                GuidePanalManager.instance.SetGuide(false, ShareInternalDataManager.instance.mapState);
            }

            else
            {
                GuidePanalManager.instance.SetGuide(true, ShareInternalDataManager.instance.mapState);
            }
        }
        else
        {
            GuidePanalManager.instance.SetGuide(false, ShareInternalDataManager.instance.mapState);
        }
    }

    //버튼 누르는 효과 연출
    public void OnPress(bool isPress)
    {
        if (isPress)
        {
            tfTop.localPosition = Vector3.zero;
            // Killing the tween with this id first stops a half-finished press or release tween
            // from fighting the new one. Buttons that share a name would also cancel each other's
            // tweens.
            HOTween.Kill(name);
            HOTween.To(this.tfTop, 0.1f, new TweenParms().Prop("localPosition", destPos, false).Id(name));
        }
        else
        {
            tfTop.localPosition = destPos;
            HOTween.Kill(name);
            HOTween.To(this.tfTop, 0.1f, new TweenParms().Prop("localPosition", Vector3.zero, false).Id(name));


        }
    }

    public virtual void BossAppear(GameObject objBossMark)
    {
        objBossMark.SetActive(true);
        objBossMark.transform.localPosition = initPos;

        // TweenPosition.Begin tweens from the current position, which is why initPos is set just
        // before it; the scale is handled the same way below.
        TweenPosition.Begin(objBossMark,1.5f, new Vector3(-85, 130, 0));

        objBossMark.transform.localScale = initScale;
        TweenScale.Begin(objBossMark, 1.5f, Vector3.one);

        // The rotation is relative, adding two full turns over the same 1.5 seconds.
        HOTween.To(objBossMark.transform, 1.5f, new TweenParms().Prop("localRotation", new Vector3(0, 0, 720f), true).Ease(EaseType.EaseInOutSine));
    }

    public virtual void Activate()
    {
        TweenAlpha.Begin(gameObject,0.5f,1f);
    }

    public virtual void Deactivate()
    {
        TweenAlpha.Begin(gameObject,0.5f, 0);
        tweenAlpha = GetComponent<TweenAlpha>();
    }
}
