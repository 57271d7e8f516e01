// Stand-in for NGUI's TweenScale: scales its transform's localScale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f)
	{
		transform.localScale = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f,
			from.z + (to.z - from.z) * f);
	}

	/// <summary>
	/// Unlike NGUI, zero duration takes effect only on Update.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration, 0f);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}
