using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A 3D object of the camp or field that the player can tap through its button (cook pot,
/// workbench, campfire, character, NPC, event objects). It grows in when activated, shrinks away
/// when deactivated, and hops when its button is pressed.
/// </summary>
public class ItemObject : MonoBehaviour
{
    public float scaleTime = 0.4f;
    public float jumpHeight = 0.5f;
    public float jumpTime = 0.15f;

    private bool isInit = false;
    private Vector3 initScale;
    private Vector3 initPos;

    void Awake()
    {
        InitValue();
    }

    /// <summary>
    /// The rest scale and position are taken the first time they are needed, so an object that
    /// starts hidden still keeps its scene values.
    /// </summary>
    private void InitValue()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        initScale = transform.localScale;
        initPos = transform.localPosition;
    }

    public void Activate()
    {
        InitValue();
        KillTweens();

        gameObject.SetActive(true);
        transform.localPosition = initPos;
        transform.localScale = Vector3.zero;
        HOTween.To(transform, scaleTime, new TweenParms()
            .Prop("localScale", initScale)
            .Ease(EaseType.EaseOutBack)
            .Id(ScaleId()));
    }

    public void ImmediatelyActivate()
    {
        InitValue();
        KillTweens();

        gameObject.SetActive(true);
        transform.localPosition = initPos;
        transform.localScale = initScale;
    }

    public void Deactivate()
    {
        InitValue();
        KillTweens();

        if (!gameObject.activeSelf)
        {
            return;
        }

        HOTween.To(transform, scaleTime, new TweenParms()
            .Prop("localScale", Vector3.zero)
            .Ease(EaseType.EaseInOutSine)
            .Id(ScaleId())
            .OnComplete(DeactivateComplete));
    }

    private void DeactivateComplete()
    {
        gameObject.SetActive(false);
        transform.localScale = initScale;
    }

    /// <summary>
    /// A quick hop up and back down.
    /// </summary>
    public void JumpTween()
    {
        InitValue();
        HOTween.Kill(JumpId());
        transform.localPosition = initPos;

        HOTween.To(transform, jumpTime, new TweenParms()
            .Prop("localPosition", new Vector3(initPos.x, initPos.y + jumpHeight, initPos.z))
            .Ease(EaseType.EaseOutSine)
            .Loops(2, LoopType.Yoyo)
            .Id(JumpId()));
    }

    private void KillTweens()
    {
        HOTween.Kill(ScaleId());
        HOTween.Kill(JumpId());
    }

    /// <summary>
    /// Ids are per object, so one object's tweens never stop another's.
    /// </summary>
    private string ScaleId()
    {
        return "item_object_scale_" + TweenKey();
    }

    private string JumpId()
    {
        return "item_object_jump_" + TweenKey();
    }

    private string TweenKey()
    {
        return name + "_" + GetHashCode().ToString();
    }
}
