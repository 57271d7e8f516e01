// Stand-in for NGUI's UIAtlas: holds the names of the sprites it contains.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	/// <summary>Sprite names of this atlas (the scene fills them).</summary>
	public List<string> spriteNames = new List<string>();

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (string s in spriteNames) list.Add(s);
		return list;
	}
}
