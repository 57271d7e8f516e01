using UnityEngine;

/// <summary>
/// Red frame around the screen: one flash when the hero is hit, and a steady pulse while HP is
/// low. MentalEffect is the same overlay with a slower pulse.
/// </summary>
public class DemagedEffect : MonoBehaviour
{
	public static DemagedEffect instance;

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

	/// <summary>
	/// Skipped while the pulse runs, so a hit does not break it.
	/// </summary>
	public void AlphaOnceTween()
	{
		if (isLoop)
			return;

		spEffect.alpha = 1f;
		TweenAlpha.Begin(spEffect.gameObject, 0.4f, 0f);
	}

	public virtual void AlphaLoopTween()
	{
		LoopTween(0.6f, 0f, 0.8f);
	}

	protected void LoopTween(float duration, float from, float to)
	{
		if (isLoop)
			return;

		isLoop = true;
		TweenAlpha ta = TweenAlpha.Begin(spEffect.gameObject, duration, to);
		ta.from = from;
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
