// Stand-in for NGUI's TweenPosition: moves its transform's localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f,
			from.z + (to.z - from.z) * f);
	}

	/// <summary>
	/// Zero duration isn't applied at once, unlike NGUI.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration, 0f);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}
