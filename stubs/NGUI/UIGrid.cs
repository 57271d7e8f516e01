// Stand-in for NGUI's UIGrid: lays its children out in cells, row by row.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Cells per row; 0 puts every child on one row.</summary>
	public int maxPerLine;
	/// <summary>Orders the children by name instead of by sibling order.</summary>
	public bool sorted;
	public bool hideInactive = true;
	/// <summary>Asks for a layout on the grid's next update.</summary>
	public bool repositionNow;

	/// <summary>An enabled grid lays itself out once on its next update, then turns itself off.</summary>
	protected void Update()
	{
		repositionNow = false;
		Reposition();
		enabled = false;
	}

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < list.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = list[i].localPosition.z;
			list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, z);
		}
	}
}
