/*
 * Workbench crafting list built under one grid. InitMakeBtns creates a CombinedItemBtn for each
 * pending backpack upgrade, pending workbench upgrade, allowed equipment blueprint and material
 * blueprint. UpdateLock destroys upgrade buttons whose tier is passed or maxed, then runs
 * UpdateDisplay. UpdateDisplay shows or hides each button by tier and character, sets its lock and
 * replays the grid fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorkBenchPanalManager : DefaultPanal
{
	#region Let's Rock
	
	public static WorkBenchPanalManager instance;
	
	#endregion
	
	public Transform tfCombinedItemGrid;
	public GameObject pfCombinedItemBtn;
	
	public UIScrollBar sbMixedItem;
	
	public UILabel lbTitle;

	[HideInInspector]
	public GameObject introTmpBtn;
	
	private bool bReflash = false;
	
	/// <summary>
	/// Equipment blueprints with any of these 25 names get no button on the workbench.
	/// </summary>
	private readonly string[] unableNameArr = new string[]{ "tier1_sword", "tier1_spear", "tier1_axe", "tier1_helmet", "tier1_armor", "tier2_sword", "tier2_spear", "tier2_axe", "tier2_helmet", "tier2_armor", "tier3_sword", "tier3_spear", "tier3_axe", "tier3_helmet", "tier3_armor", "tier4_sword", "tier4_spear", "tier4_axe", "tier4_helmet", "tier4_armor", "tier5_sword", "tier5_spear", "tier5_axe", "tier5_helmet", "tier5_armor" };
	
	private string preName = "CombinedItem";
	
	public override void Awake()
	{
		instance = this;
		
		base.Awake();		
	}
	
	public void SetTitle(string title)
	{
		lbTitle.text = title;
	}
	
	void Start()
	{
		InitMakeBtns();
	}

	public void Reset()
	{
		for(int i = 0; i< tfCombinedItemGrid.childCount; ++i)
		{
			Destroy(tfCombinedItemGrid.GetChild(i).gameObject);
		}
		
		InitMakeBtns();
	}
	
	private void InitMakeBtns()
	{
		GameObject newBtn;
		Vector3 pos;
		
		// One counter is shared across all four loops, so every button name gets a distinct
		// suffix.
		int cnt = 0;
		
		foreach(var data in LocalData.backpackUpgradeDataList)
		{
			// Entries below the current backpack level are skipped, and so are onlyData entries.
			// For example, with 5 entries at level 2, entries with reqTier 2 to 4 qualify. At
			// level 4, which is the count minus one, none do.
			if(LocalData.curBackpackLevel > data.reqTier) continue;
			if(data.onlyData) continue;
			
			// Cannot add BackpackItem Because already Max
			if(LocalData.curBackpackLevel >= (LocalData.backpackUpgradeDataList.Count-1) )	continue;
			
			newBtn = Instantiate(pfCombinedItemBtn);
			newBtn.name = preName + "_Backpack_" + cnt;
			
			newBtn.transform.parent = tfCombinedItemGrid;
			newBtn.transform.localScale = Vector3.one;
			
			pos = newBtn.transform.localPosition;
			pos.z = 0;
			newBtn.transform.localPosition = pos;
			
			// Upgrade items carry the entry's reqTier, which UpdateLock and UpdateDisplay compare
			// with the current levels.
			newBtn.GetComponent<CombinedItemBtn>().SetItem(new Item(ITEM_INDEX.BACKPACK, "backpack", 1, data.reqTier), PANAL_STATE.ON_WORKBENCH_PANAL);
			cnt++;
		}

		foreach(var data in LocalData.workbenchUpgradeDataList)
		{
			if(LocalData.curWorkbenchLevel > data.reqTier) continue;
			if(LocalData.curWorkbenchLevel > LocalData.workbenchUpgradeDataList.Count - 1) continue;
			
			newBtn = Instantiate(pfCombinedItemBtn);
			newBtn.name = preName + "_Workbench_" + cnt;
			
			newBtn.transform.parent = tfCombinedItemGrid;
			newBtn.transform.localScale = Vector3.one;
			
			pos = newBtn.transform.localPosition;
			pos.z = 0;
			newBtn.transform.localPosition = pos;
			
			// The shown tier is one above reqTier, so reqTier 0 becomes "workbench_tier_1".
			newBtn.GetComponent<CombinedItemBtn>().SetItem(new Item(ITEM_INDEX.WORKBENCH, "workbench_tier_" + (data.reqTier+1), 1, data.reqTier), PANAL_STATE.ON_WORKBENCH_PANAL);
			cnt++;
		}

		bool isUnable = false;

		foreach(var data in LocalData.equipmentBlueprintDataList)
		{
			for(int i = 0; i < unableNameArr.Length; ++i)
			{
				if(unableNameArr[i].Equals(data.name))
				{
					isUnable = true;
				}
			}

			if(isUnable)
			{
				// The flag is cleared before skipping so the next blueprint starts unmarked.
				isUnable = false;
				continue;
			}
			
			newBtn = Instantiate(pfCombinedItemBtn);
			newBtn.name = preName + "_" + data.name + "_" + cnt;
			
			newBtn.transform.parent = tfCombinedItemGrid;
			newBtn.transform.localScale = Vector3.one;
			
			pos = newBtn.transform.localPosition;
			pos.z = 0;
			newBtn.transform.localPosition = pos;

			// Blueprint items get reqTier -1, which keeps them visible at any workbench level of 0
			// or more and makes them the only items SetLock can lock.
			newBtn.GetComponent<CombinedItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(data.name), data.name, 1, -1), PANAL_STATE.ON_WORKBENCH_PANAL);
			cnt++;

			if(LocalData.instance.GetItemIndexToName(data.name) == ITEM_INDEX.TIER0_SWORD)
			{
				newBtn.AddComponent<ActionEventCallbackBtn>();

				introTmpBtn = newBtn;
			}
		}

		foreach(var data in LocalData.materialBlueprintDataList)
		{
			newBtn = Instantiate(pfCombinedItemBtn);
			newBtn.name = preName + "_" + data.name + "_" + cnt;
			
			newBtn.transform.parent = tfCombinedItemGrid;
			newBtn.transform.localScale = Vector3.one;
			
			pos = newBtn.transform.localPosition;
			pos.z = 0;
			newBtn.transform.localPosition = pos;
			
			newBtn.GetComponent<CombinedItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(data.name), data.name, 1, -1), PANAL_STATE.ON_WORKBENCH_PANAL);
			cnt++;
		}

		tfCombinedItemGrid.GetComponent<UIGrid>().enabled = true;
	}
	
	public void UpdateLock(int curWorkbenchTier, int curBackpackTier, bool workbenchMax, bool backpackMax)
	{
		Item item = null;
		
		// Destroy is deferred to the end of the frame, so child indices stay valid within this
		// loop.
		for(int i = 0; i < tfCombinedItemGrid.childCount; ++i)
		{
			if(tfCombinedItemGrid.GetChild(i).gameObject.activeSelf == false) continue;
			
			item = tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().GetItem();
			
			if(item.itemIndex == ITEM_INDEX.BACKPACK)
			{		
				// A backpack button is destroyed once the current tier is above its reqTier or the
				// backpack is maxed. Workbench buttons follow the same rule below.
				if(curBackpackTier > item.reqTier)
				{
					Destroy(tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().gameObject);
					
					if(!bReflash) bReflash = true;
				}

				if(backpackMax)
				{
					Destroy(tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().gameObject);
					
					if(!bReflash) bReflash = true;
				}
			}
			else if(item.itemIndex == ITEM_INDEX.WORKBENCH)
			{
				if(curWorkbenchTier > item.reqTier)
				{
					Destroy(tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().gameObject);
					
					if(!bReflash) bReflash = true;
				}
				
				if(workbenchMax)
				{
					Destroy(tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().gameObject);
					
					if(!bReflash) bReflash = true;
				}
			}
		}
		
		UpdateDisplay();
	}
	
	private void UpdateDisplay()
	{
		Item item = null;

		// Set before the loop, so every display update ends by replaying the grid fade.
		bReflash = true;
		
		// A button is locked only if its reqTier is below 0 and an equipment or material blueprint
		// of the same name needs a workbench level above the current one. For example, reqTier 2
		// at level 1 is locked.
		for(int i = 0; i < tfCombinedItemGrid.childCount; ++i)
		{
			item = tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().GetItem();
			
			if(item.itemIndex == ITEM_INDEX.BACKPACK)
			{
				// Visible only when reqTier is at most the matching current level.
				if(item.reqTier > LocalData.curBackpackLevel)
				{
					tfCombinedItemGrid.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					tfCombinedItemGrid.GetChild(i).gameObject.SetActive(true);
				}
			}
			else // Workbench(equipment)
			{
				if(item.reqTier > LocalData.curWorkbenchLevel)
				{
					tfCombinedItemGrid.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					tfCombinedItemGrid.GetChild(i).gameObject.SetActive(true);
				}
			}
			
			// Cannot make Tier0 weapon through workbench!!
			if(item.itemIndex == ITEM_INDEX.TIER0_SWORD || item.itemIndex == ITEM_INDEX.TIER0_SPEAR || item.itemIndex == ITEM_INDEX.TIER0_AXE)
			{
				// All tier 0 weapons are hidden first. The checks below show back only the current
				// character's weapon, so with DAISY the spear shows while the sword and axe stay
				// hidden.
				tfCombinedItemGrid.GetChild(i).gameObject.SetActive(false);
			}
			
			// Only Registed character can make tier0 weapon
			if(item.itemIndex == ITEM_INDEX.TIER0_SWORD && LocalData.curCharacterIndex == CHARACTER_INDEX.ALICE)
			{
				tfCombinedItemGrid.GetChild(i).gameObject.SetActive(true);
			}
			
			
			if(item.itemIndex == ITEM_INDEX.TIER0_SPEAR && LocalData.curCharacterIndex == CHARACTER_INDEX.DAISY)
			{
				tfCombinedItemGrid.GetChild(i).gameObject.SetActive(true);
			}
			

			if(item.itemIndex == ITEM_INDEX.TIER0_AXE && LocalData.curCharacterIndex == CHARACTER_INDEX.JACK)
			{
				tfCombinedItemGrid.GetChild(i).gameObject.SetActive(true);
			}
			
			// Blueprints above the workbench level stay in the list, locked.
			tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().SetLock(item.reqTier < 0 && (LocalData.equipmentBlueprintDataList.Exists(d => d.name == item.name && d.reqTier > LocalData.curWorkbenchLevel) || LocalData.materialBlueprintDataList.Exists(d => d.name == item.name && d.reqTier > LocalData.curWorkbenchLevel)));
		}

		if(bReflash)
		{
		
			StartCoroutine(CorCombinedItemGridBlank());
			
			bReflash = false;
		}
	}
	
	private IEnumerator CorCombinedItemGridBlank()
	{
		// Hides the scroll view root for a frame and shows it again, resets the scroll bar and
		// repositions the grid. It then fades the panel from 0 to 1 over 0.25 seconds.
		tfCombinedItemGrid.parent.parent.gameObject.SetActive(false);
		
		yield return new WaitForEndOfFrame();
		
		tfCombinedItemGrid.parent.parent.gameObject.SetActive(true);
		
		sbMixedItem.value = 0;
		sbMixedItem.alpha = 1;
		
		tfCombinedItemGrid.GetComponent<UIGrid>().Reposition();
		
		tfCombinedItemGrid.parent.GetComponent<UIPanel>().alpha = 0;
		
		yield return new WaitForEndOfFrame();

		TweenAlpha.Begin(tfCombinedItemGrid.parent.gameObject, 0.25f, 1, 0);
	}	
	
	public override void In()
	{
		base.In();
		
		ShareInternalDataManager.instance.panalState = PANAL_STATE.ON_WORKBENCH_PANAL;
		
		ItemPanalManager.instance.In();
		ItemPanalManager.instance.ActiveBluePrintItemView(true);
		
		MonoSingleton<GemDepthController>.instance.SetMinDepth();
		
		// Opening does not rebuild the list; only the layout and fade are replayed.
		StartCoroutine(CorCombinedItemGridBlank());
	}
	
	public override void Out()
	{
		ShareInternalDataManager.instance.panalState = PANAL_STATE.NONE;

		base.Out();
		
		MonoSingleton<GemDepthController>.instance.SetMaxDepth();
	}	
}
