// Stand-in for NGUI's UIBasicSprite: keeps the fill amount, clamped to 0..1.
public abstract class UIBasicSprite : UIWidget
{
	float mFill = 1f;

	public float fillAmount
	{
		get { return mFill; }
		set { mFill = System.Math.Clamp(value, 0f, 1f); }
	}
}
