using UnityEngine;

/// <summary>
/// Icon of the NPC visiting the camp (RobbyEventScheduleManager shows and hides this object for
/// the length of a visit): the visitor's portrait and name.
/// </summary>
public class VisiterUI : MonoSingleton<VisiterUI>
{
	public UISprite spIcon;
	public UILabel lbName;

	private bool isConfirmed = false;

	/// <summary>
	/// Marks the visitor as already known (a visit restored at launch), so the next SetNPC shows
	/// the icon at rest instead of popping it in.
	/// </summary>
	public void ConfirmIcon()
	{
		isConfirmed = true;

		spIcon.transform.localScale = Vector3.one;
		spIcon.alpha = 1f;
	}

	/// <summary>
	/// The portrait sprite is the NPC's lower-case name. The name comes from commonDic by the
	/// upper-case NPC name, falling back to the lower-case name for an NPC with no entry.
	/// </summary>
	public void SetNPC(NPC_INDEX npc)
	{
		spIcon.spriteName = npc.ToString().ToLower();

		string npcName;
		if (!LocalData.languagePack.commonDic.TryGetValue(npc.ToString(), out npcName))
		{
			npcName = npc.ToString().ToLower();
		}
		lbName.text = npcName;

		// A new visitor pops in so it is noticed.
		if (!isConfirmed)
		{
			spIcon.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			TweenScale.Begin(spIcon.gameObject, 0.25f, Vector3.one);
		}
		isConfirmed = false;
	}
}
