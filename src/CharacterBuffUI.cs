using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Row of the hero's buff icons under the bars, one per entry of LocalData.curBuffList. Each copy
/// of pfBuffIcon carries a UISprite (the buff's lower-case name) and a child UILabel with the
/// rounds left; seasonal buffs (count -1) never run out and show no number.
/// </summary>
public class CharacterBuffUI : MonoBehaviour
{
	public static CharacterBuffUI instance;

	public UIGrid grid;
	public GameObject pfBuffIcon;

	private List<GameObject> objBuffIconList = new List<GameObject>();

	void Awake()
	{
		instance = this;
	}

	public void UpdateUI(List<BuffInfo> buffList)
	{
		Reset();

		foreach (BuffInfo buff in buffList)
		{
			GameObject obj = Instantiate(pfBuffIcon);
			obj.name = "Buff_" + buff.kind.ToString();
			obj.transform.parent = grid.transform;
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);

			obj.GetComponent<UISprite>().spriteName = buff.kind.ToString().ToLower();
			obj.GetComponentInChildren<UILabel>().text = buff.count > 0 ? buff.count.ToString() : "";

			objBuffIconList.Add(obj);
		}

		grid.Reposition();
	}

	public void Reset()
	{
		// The old icons are taken off the grid at once, since Destroy waits for the frame end.
		foreach (GameObject obj in objBuffIconList)
		{
			obj.transform.parent = null;
			Destroy(obj);
		}
		objBuffIconList.Clear();
	}
}
