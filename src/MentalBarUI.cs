/// <summary>
/// Mental bar: the HP bar's fill, "mental/max" label, red flash (looping while mental is at zero)
/// and the round's change beside it.
/// </summary>
public class MentalBarUI : HpBarUI
{
	public static new MentalBarUI instance;

	void Awake()
	{
		instance = this;
	}
}
