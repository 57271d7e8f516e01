/*
 * Campfire panel with four fuel buttons that show how many of each item the player carries and
 * whether that meets the amount required. Awake records each button and its resting local
 * position. In plays a pop-out tween from the centre back to those positions and refreshes the
 * counts, and Start refreshes them once at startup. A click on the panel itself is forwarded to
 * CampfireOutBtn.
 */
using System.Collections.Generic;
using DG.Tweening;
using Holoville.HOTween;
using UnityEngine;
public class CampfirePanalManager : DefaultPanal
{
	public static CampfirePanalManager instance;
	public Transform tfSourceItemRoot;
	/// <summary>
	/// Button objects and their resting local positions, filled together so that index i of each
	/// list refers to the same child.
	/// </summary>
	private List<GameObject> objSourceList = new List<GameObject>(); 
	private List<Vector3> initPositionSourceList = new List<Vector3>();
	
	public override void Awake ()
	{
		instance = this;
		base.Awake ();
		InitSourceBtn ();
	}
	
	private void InitSourceBtn()
	{
		for (int i = 0; i < tfSourceItemRoot.childCount; i ++)
		{
			objSourceList.Add(tfSourceItemRoot.GetChild(i).gameObject);
			initPositionSourceList.Add(tfSourceItemRoot.GetChild(i).localPosition);
		}
	}
	
	private void Start ()
	{
		this.UpdateSourceBtn ();
	}
	
	/// <summary>
	/// Fills button slots 0 to 3 with grass, log, branch and fur in that fixed order, so
	/// tfSourceItemRoot needs at least four children carrying CampfireSourceItemBtn. Each item's
	/// count comes from LocalData.curItemsDic, keyed by the name that GetItemNameToIndex returns.
	/// </summary>
	private void UpdateSourceBtn()
	{
		int curItemCountInBag = -1;
		int needItemCountForMake = -1;
		ITEM_INDEX curItemIndex = ITEM_INDEX.GRASS;
		
		curItemCountInBag = LocalData.curItemsDic [LocalData.instance.GetItemNameToIndex (curItemIndex)];
		Item temp = new Item (curItemIndex, LocalData.instance.GetItemNameToIndex (curItemIndex), curItemCountInBag, -1);
		objSourceList [0].GetComponent<CampfireSourceItemBtn> ().SetItem (temp);
		
		// Grass needs 2.
		needItemCountForMake = 2;
		
		// The second argument is true when the bag holds fewer items than needed, for example 1
		// grass against 2.
		if (curItemCountInBag >= needItemCountForMake) {
			objSourceList [0].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, false);
		} else {
			objSourceList [0].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, true);
		}
		
		curItemIndex = ITEM_INDEX.LOG;
		
		curItemCountInBag = LocalData.curItemsDic [LocalData.instance.GetItemNameToIndex (curItemIndex)];
		temp = new Item (curItemIndex, LocalData.instance.GetItemNameToIndex (curItemIndex), curItemCountInBag, -1);
		objSourceList [1].GetComponent<CampfireSourceItemBtn> ().SetItem (temp);
		
		needItemCountForMake = 2;
		
		if (curItemCountInBag >= needItemCountForMake) {
			objSourceList [1].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, false);
		} else {
			objSourceList [1].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, true);
		}
		
		curItemIndex = ITEM_INDEX.BRANCH;

		curItemCountInBag = LocalData.curItemsDic [LocalData.instance.GetItemNameToIndex (curItemIndex)];
		temp = new Item (curItemIndex, LocalData.instance.GetItemNameToIndex (curItemIndex), curItemCountInBag, -1);
		objSourceList [2].GetComponent<CampfireSourceItemBtn> ().SetItem (temp);
		
		needItemCountForMake = 2;
		
		if (curItemCountInBag >= needItemCountForMake) {
			objSourceList [2].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, false);
		} else {
			objSourceList [2].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, true);
		}
		
		curItemIndex = ITEM_INDEX.FUR;

		curItemCountInBag = LocalData.curItemsDic [LocalData.instance.GetItemNameToIndex (curItemIndex)];
		temp = new Item (curItemIndex, LocalData.instance.GetItemNameToIndex (curItemIndex), curItemCountInBag, -1);
		objSourceList [3].GetComponent<CampfireSourceItemBtn> ().SetItem (temp);
		
		// Fur needs only 1, so any fur in the bag meets the requirement.
		needItemCountForMake = 1;
		
		if (curItemCountInBag >= needItemCountForMake) {
			objSourceList [3].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, false);
		} else {
			objSourceList [3].GetComponent<CampfireSourceItemBtn> ().ItemMaxCountUpdate (needItemCountForMake, true);
		}
	}
	
	public override void In ()
	{
		base.In ();
		
		// Each button restarts at the centre at zero scale and tweens over 0.2 seconds to its
		// cached position and full size. The tween id is this object's name.
		for (int i = 0; i < this.objSourceList.Count; i ++)
		{
			objSourceList[i].transform.localPosition = Vector3.zero;
			objSourceList[i].transform.localScale = Vector3.zero;
			
			HOTween.To (objSourceList[i].transform, 0.2f, new TweenParms ().Prop ("localPosition", initPositionSourceList[i], false).Prop ("localScale", Vector3.one, false).Ease (EaseType.EaseOutSine).Id(this.name));
		}
		
	    // Counts are refreshed on every open so they reflect the bag at that moment.
	    this.UpdateSourceBtn ();
	}
	
	public override void Out ()
	{
		base.Out ();
	}
	
	private void OnClick ()
	{
		CampfireOutBtn.instance.OnClick ();
	}
}
