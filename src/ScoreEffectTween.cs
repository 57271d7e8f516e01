/*
 * Moves a score label 200 units straight up over half a second with HOTween and then fades it with
 * TweenAlpha. When the fade finishes, the label is reset and deactivated, so enabling it again
 * repeats the effect.
 */
using Holoville.HOTween;
using UnityEngine;

public class ScoreEffectTween : MonoBehaviour
{
    void Awake()
    {
        lbScore = GetComponent<UILabel>();
    }

    private static readonly float distance = 200f;

    private UILabel lbScore;

    public void SetText(int value)
    {
        lbScore.text = value.ToString();
    }

    void OnEnable()
    {
        HOTween.To(
            transform,
            0.5f,
            new TweenParms()
                .Prop("localPosition", new Vector3(0,distance,0),true)
                .Ease(EaseType.Linear)
                .Id(gameObject.name)
                .OnComplete(OnMoveTweenComplete)
        );
    }

    void OnMoveTweenComplete()
    {
        var tween = GetComponent<TweenAlpha>();
        tween.enabled = true;
        tween.AddOnFinished(OnAlphaTweenComplete);
        tween.PlayForward();
    }

    void OnAlphaTweenComplete()
    {
        // Puts the label back at its origin, restores full alpha and rewinds the fade so the next
        // activation starts clean.
        transform.localPosition = Vector3.zero;
        GetComponent<UILabel>().alpha = 1;
        GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.SetActive(false);
    }
}
