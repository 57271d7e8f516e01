/// <summary>
/// Screen overlay that pulses while the hero's mental is at zero.
/// </summary>
public class MentalEffect : DemagedEffect
{
	public static new MentalEffect instance;

	void Awake()
	{
		instance = this;
	}

	public override void AlphaLoopTween()
	{
		LoopTween(1f, 0.2f, 0.6f);
	}
}
