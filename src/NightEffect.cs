using UnityEngine;

/// <summary>
/// Dark overlay over the screen at night. Its darkness is how little light the hero has: 0 by a
/// fire or torch, 0.6 at twilight and 0.8 at night or in the cave without one.
/// </summary>
public class NightEffect : MonoBehaviour
{
	public static NightEffect instance;

	public UISprite spNight;

	void Awake()
	{
		instance = this;
	}

	public void Reset()
	{
		spNight.alpha = 0f;
		SetActive(false);
	}

	/// <summary>
	/// Fades to the darkness over 0.5 s.
	/// </summary>
	public void SetNoFire(float value)
	{
		TweenAlpha.Begin(spNight.gameObject, 0.5f, value);
	}

	public void SetActive(bool able)
	{
		spNight.gameObject.SetActive(able);
	}
}
