using UnityEngine;

/// <summary>
/// One stat row of the equipment upgrade panel: the value now and the value after the upgrade,
/// coloured when it changes.
/// </summary>
public class UpgradeInfoItem : MonoBehaviour
{
	public UILabel lbBefore;
	public UILabel lbAfter;

	public void SetItem(string before, string after, Color color)
	{
		lbBefore.text = before;
		lbAfter.text = after;
		lbAfter.color = color;
	}
}
