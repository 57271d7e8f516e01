// Stand-in for NGUI's TweenAlpha: fades the UIWidget or UIPanel on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
		set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}

	protected override void OnUpdate(float factor)
	{
		value = from + (to - from) * factor;
	}

	/// <summary>
	/// NGUI applies a zero-duration fade at once; this waits for Update.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration, delay);
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}
