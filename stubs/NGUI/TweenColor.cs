// Stand-in for NGUI's TweenColor: changes the colour of the UIWidget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
			w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
				from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}
}
