using UnityEngine;

/// <summary>
/// A round or link mark of the route guide. The guide moves the marks as it scrolls; Reset puts
/// a mark back where the scene placed it and shows it.
/// </summary>
public class GuideItem : MonoBehaviour
{
	private Vector3 initPos;

	private const float fadeTime = 0.3f;

	void Awake()
	{
		initPos = transform.localPosition;
	}

	public void Reset()
	{
		transform.localPosition = initPos;
		TweenAlpha.Begin(gameObject, 0f, 1f);
	}

	/// <summary>
	/// 1 shows the mark (a fight round), 0 hides it.
	/// </summary>
	public void SetAlpha(int alpha)
	{
		TweenAlpha.Begin(gameObject, 0f, alpha);
	}

	public void Activate()
	{
		TweenAlpha.Begin(gameObject, fadeTime, 1f);
	}

	public void Deactivate()
	{
		TweenAlpha.Begin(gameObject, fadeTime, 0f);
	}
}
