/// <summary>
/// Hunger bar: the HP bar's fill, "hunger/max" label, red flash (looping while hunger is under a
/// quarter) and the round's change beside it.
/// </summary>
public class HungerBarUI : HpBarUI
{
	public static new HungerBarUI instance;

	void Awake()
	{
		instance = this;
	}
}
