// Stand-in for NGUI's UIPanel: keeps its alpha, depth and clipping settings.
using UnityEngine;

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	public Vector2 clipOffset;
	public Texture2D clipTexture;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = System.Math.Clamp(value, 0f, 1f); }
	}
}
