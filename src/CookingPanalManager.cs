/*
 * Builds the cooking list from two tables: pot upgrades at or above the current pot level, then
 * every cook blueprint. Each entry is an instance of one prefab placed under a UIGrid. UpdateLock
 * destroys outdated pot buttons and calls UpdateDisplay, which hides buttons above the pot level
 * and sets lock flags. UpdateDisplay and In both end in CorCombinedItemGridBlank, which re-lays
 * out the list and fades it in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CookingPanalManager : DefaultPanal
{
	public static CookingPanalManager instance;

	public Transform tfCombinedItemGrid;
	public GameObject pfCombinedItemBtn;
	public UIScrollBar sbMixedItem;

	public UILabel lbTitle;

	/// <summary>
	/// Read at the end of UpdateDisplay, which sets it true itself, so every UpdateDisplay call
	/// runs the grid refresh.
	/// </summary>
	bool bReflash = false;
	
	string preName = "CombinedItem";

	public override void Awake()
	{
		instance = this;
		base.Awake();
	}

	public void SetTitle(string title)
	{
		this.lbTitle.text = title;
	}

	void Start(){
		InitMakeBtns();
	}

	public void Reset(){

		// Destroy takes effect after the current update, so childCount stays fixed during this
		// loop and the rebuilt buttons sit beside the old ones until then.
		for(int i=0;i<tfCombinedItemGrid.childCount;i++){
			Destroy( tfCombinedItemGrid.GetChild(i).gameObject );
		}

		InitMakeBtns();
	}
	
	void InitMakeBtns(){

		GameObject go;
		Vector3 v3;
		// Shared by both loops, so every generated button name ends in a different number.
		int combineID = 0;


		// cooking pot 생성
		foreach(CookingPotUpgradeData cookingPotItem in LocalData.cookingPotUpgradeDataList)
		{
			// Keeps only pots whose tier is at least the current level. Example: level 1 with
			// tiers 0 to 3 builds tiers 1, 2 and 3, named cookingpot_tier_2 to cookingpot_tier_4,
			// and UpdateDisplay then shows only tier 1.
			if(LocalData.curCookingPotLevel > cookingPotItem.reqTier)
				continue;

			go = Instantiate(pfCombinedItemBtn);
			go.name = preName + "_CookingPot_" + combineID;
			go.transform.parent = tfCombinedItemGrid;
			// Reparenting keeps the world transform, so scale and local z are reset for the button
			// to sit flat in the grid.
			go.transform.localScale = Vector3.one;
			
			v3 = go.transform.localPosition;
			v3.z = 0;
			go.transform.localPosition = v3;
			
			go.GetComponent<CombinedItemBtn>().SetItem(new Item(ITEM_INDEX.COOKINGPOT,"cookingpot_tier_" + (cookingPotItem.reqTier+1),1,cookingPotItem.reqTier),PANAL_STATE.ON_COOKING_PANAL);
			
			combineID++;
		}


		// cook 생성
		
		foreach(CookBlueprintData cookBlueprintData in LocalData.cookBlueprintDataList)
		{
			go = Instantiate(pfCombinedItemBtn);
			go.name = preName + "_" + cookBlueprintData.name + "_" + combineID;
			go.transform.parent = tfCombinedItemGrid;
			go.transform.localScale = Vector3.one;
			
			v3 = go.transform.localPosition;
			v3.z = 0;
			go.transform.localPosition = v3;
			
			// Cook buttons get reqTier -1, so UpdateDisplay never hides them; their lock comes
			// from the blueprint's own reqTier, looked up by name.
			go.GetComponent<CombinedItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(cookBlueprintData.name),cookBlueprintData.name,1,-1),PANAL_STATE.ON_COOKING_PANAL);
			
			combineID++;
		}

		tfCombinedItemGrid.GetComponent<UIGrid>().enabled = true; // true 로 해줘야 정렬이 된다.
	}

	public void UpdateLock(int curTier, bool cookpotMax)
	{
		Item item = null;
		for(int i=0;i<tfCombinedItemGrid.childCount;i++){
			if(!tfCombinedItemGrid.GetChild(i).gameObject.activeSelf)
				continue;
			
			item = tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().GetItem();
			
			if(item.itemIndex == ITEM_INDEX.COOKINGPOT){
				if(curTier > item.reqTier){
					Destroy( tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().gameObject );
					if(!bReflash){
						bReflash = true;
					}
				}

				if(cookpotMax){
					Destroy( tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().gameObject );
					if(!bReflash){
						bReflash = true;
					}
				}
			}

		}

		UpdateDisplay();

	}
	

	void UpdateDisplay()
	{

		Item item = null;
		bReflash = true;
		
		// Hides any button above the pot level, and locks only cook buttons whose blueprint tier
		// exceeds it.
		for(int i=0;i<tfCombinedItemGrid.childCount;i++){
			item = tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().GetItem();
			
			if(item.reqTier > LocalData.curCookingPotLevel){
				tfCombinedItemGrid.GetChild(i).gameObject.SetActive(false);
			}else{
				tfCombinedItemGrid.GetChild(i).gameObject.SetActive(true);
			}
			// Recipes above the pot level stay in the list, locked.
			tfCombinedItemGrid.GetChild(i).GetComponent<CombinedItemBtn>().SetLock(item.reqTier < 0 && LocalData.cookBlueprintDataList.Exists(d => d.name == item.name && d.reqTier > LocalData.curCookingPotLevel));
		}

		if(bReflash){
			StartCoroutine(CorCombinedItemGridBlank());
			bReflash = false;
		}
	}
	
	/// <summary>
	/// Hides the list's grandparent for one frame, then resets the scroll bar, repositions the grid
	/// and sets the scroll panel to alpha 0. After one more frame it fades that panel to 1 over
	/// 0.25 s.
	/// </summary>
	IEnumerator CorCombinedItemGridBlank(){
		tfCombinedItemGrid.parent.parent.gameObject.SetActive(false);
		
		yield return new WaitForEndOfFrame();
		
		tfCombinedItemGrid.parent.parent.gameObject.SetActive(true);
		
		sbMixedItem.value = 0;
		sbMixedItem.alpha = 1;
		
		tfCombinedItemGrid.GetComponent<UIGrid>().Reposition();
		
		tfCombinedItemGrid.parent.GetComponent<UIPanel>().alpha = 0f;

		yield return new WaitForEndOfFrame();
		
		TweenAlpha.Begin(tfCombinedItemGrid.parent.gameObject, 0.25f, 1f, 0f);
	}

	/// <summary>
	/// Sets the shared panel state to cooking, opens the item panel with its blueprint view and
	/// calls SetMinDepth; Out reverses the state and calls SetMaxDepth.
	/// </summary>
	public override void In()
	{
		base.In();
		ShareInternalDataManager.instance.panalState = PANAL_STATE.ON_COOKING_PANAL;
		ItemPanalManager.instance.In();
		
		ItemPanalManager.instance.ActiveBluePrintItemView(true); // active == true
		
		GemDepthController.instance.SetMinDepth();
		
		StartCoroutine(CorCombinedItemGridBlank());
    }

	public override void Out()
	{
		ShareInternalDataManager.instance.panalState = PANAL_STATE.NONE;
		base.Out();
		GemDepthController.instance.SetMaxDepth();
    }
	
}
