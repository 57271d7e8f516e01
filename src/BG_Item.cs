/*
 * Keeps one child per map and shows only the one whose index matches the map state.
 */
using UnityEngine;
using System.Collections.Generic;

public class BG_Item : MonoBehaviour {
	private List<GameObject> objBG_ItemList = new List<GameObject>();

	void Awake() {
		for (int i = 0; i < transform.childCount; i++) {
			objBG_ItemList.Add(transform.GetChild(i).gameObject);
		}
	}

	public void SetMap(MAP_STATE state) {
		objBG_ItemList.ForEach(value => {
			value.SetActive(false);
		});

		// Child order must match MAP_STATE order, and a value at or past the child count throws.
		objBG_ItemList[(int)state].SetActive(true);
	}
}
