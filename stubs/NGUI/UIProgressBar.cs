// Stand-in for NGUI's UIProgressBar: keeps its value (0..1) and alpha.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;
	public float alpha = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = System.Math.Clamp(value, 0f, 1f); }
	}
}
