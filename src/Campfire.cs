using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The camp's fire pit. Activate and Deactivate show or hide the pit itself (it leaves with the
/// camp when exploring); EffectActive and EffectDeactive light or put out the flames and their
/// crackle while campfireTime lasts. Light and night overlay are GameManager's.
/// </summary>
public class Campfire : MonoBehaviour
{
    public static Campfire instance;

    /// <summary>
    /// The fire pit model.
    /// </summary>
    public GameObject objCampfire;
    /// <summary>
    /// The flames and sparks.
    /// </summary>
    public GameObject objFireEffect;

    public float popTime = 0.5f;

    private Vector3 initScale;
    private const string tweenId = "campfire";

    void Awake()
    {
        instance = this;

        initScale = objCampfire.transform.localScale;
        objFireEffect.SetActive(false);
    }

    /// <summary>
    /// The pit pops back up from the ground.
    /// </summary>
    public void Activate()
    {
        HOTween.Kill(tweenId);
        objCampfire.SetActive(true);
        objCampfire.transform.localScale = Vector3.zero;
        HOTween.To(objCampfire.transform, popTime, new TweenParms()
            .Prop("localScale", initScale)
            .Ease(EaseType.EaseOutBack)
            .Id(tweenId));
    }

    public void Deactivate()
    {
        HOTween.Kill(tweenId);
        objCampfire.transform.localScale = initScale;
        objCampfire.SetActive(false);
    }

    public void EffectActive()
    {
        objFireEffect.SetActive(true);
        AudioManager.instance.Fire(true);
    }

    public void EffectDeactive()
    {
        objFireEffect.SetActive(false);
        AudioManager.instance.Fire(false);
    }

    /// <summary>
    /// Back to the new-game camp: pit shown, fire out.
    /// </summary>
    public void Reset()
    {
        HOTween.Kill(tweenId);
        objCampfire.transform.localScale = initScale;
        objCampfire.SetActive(true);
        EffectDeactive();
    }
}
