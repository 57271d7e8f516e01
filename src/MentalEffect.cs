using UnityEngine;

/// <summary>
/// Screen overlay that pulses while the hero's mental is at zero.
/// </summary>
public class MentalEffect : MonoBehaviour
{
	public static MentalEffect instance;

	public UISprite spEffect;

	private bool isLoop = false;

	void Awake()
	{
		instance = this;
	}

	public void Reset()
	{
		StopTween();
	}

	public void AlphaLoopTween()
	{
		if (isLoop)
			return;

		isLoop = true;
		TweenAlpha ta = TweenAlpha.Begin(spEffect.gameObject, 1f, 0.6f);
		ta.from = 0.2f;
		ta.style = UITweener.Style.PingPong;
	}

	public void StopTween()
	{
		isLoop = false;
		TweenAlpha ta = spEffect.GetComponent<TweenAlpha>();
		if (ta != null)
			ta.enabled = false;
		spEffect.alpha = 0f;
	}
}
