/*
 * Barter list for the NPC selected by npcIndex. A pool of 30 hidden buttons is built under the
 * grid once. UpdateTradeItemBtns hides every button, then shows one for each dictionary key across
 * that NPC's trade entries. In calls In on the item panel, fills the buttons and then replays the
 * grid fade. Out clears the shared panel state, and SetMaxDepth undoes the SetMinDepth call made
 * by In.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TradePanalManager : DefaultPanal
{
	#region Let's Rock
	
	public static TradePanalManager instance;
	
	#endregion
	
	public Transform tfTradeItemGrid;
	public GameObject pfTradeItemBtn;
	
	public UIScrollBar sbMixedItem;
	
	public UILabel lbTitle;

	[HideInInspector]
	public NPC_INDEX npcIndex = NPC_INDEX.GOBLIN;
	
	private bool bReflash = false;
	
	/// <summary>
	/// Size of the button pool. An NPC whose key total exceeds this number gets no buttons shown.
	/// </summary>
	private const int maxCnt = 30;

	private List<GameObject> objTradeItemList = new List<GameObject>();	
	
	System.Collections.IEnumerator corCombinedItemGridBlank;
	
	private string preName = "TradeItem";
	
	public override void Awake()
	{
		instance = this;
		
		base.Awake();
		
		corCombinedItemGridBlank = CorCombinedItemGridBlank(true);
		
		StartCoroutine(corCombinedItemGridBlank);
		
		StopCoroutine(corCombinedItemGridBlank);
	}
	
	void Start()
	{
		InitMakeBtns();
		
		lbTitle.text = LocalData.languagePack.commonDic["barter"];		
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so childCount stays fixed while the loop runs.
	/// The list is emptied before a fresh pool of maxCnt buttons is built.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i< tfTradeItemGrid.childCount; ++i)
		{
			Destroy(tfTradeItemGrid.GetChild(i).gameObject);
		}
		objTradeItemList.Clear();
		
		InitMakeBtns();
	}
	
	private void InitMakeBtns()
	{
		GameObject newBtn;
		Vector3 pos;
		
		for(int i = 0; i < maxCnt; ++i)
		{
			newBtn = Instantiate(pfTradeItemBtn);
			newBtn.name = preName + "_" + i;
			
			newBtn.transform.parent = tfTradeItemGrid;
			newBtn.transform.localScale = Vector3.one;
			
			pos = newBtn.transform.localPosition;
			pos.z = 0;
			newBtn.transform.localPosition = pos;
			
			objTradeItemList.Add(newBtn);
			newBtn.SetActive(false);
		}
		
		tfTradeItemGrid.GetComponent<UIGrid>().enabled = true;
	}

	// NPC 와의 거래
	public void UpdateTradeItemBtns()
	{
		NPC_Data npcData = null;
		// Exists stops at the first NPC_Data whose index equals npcIndex, and the delegate keeps
		// that match.
		LocalData.npcDataList.Exists(delegate(NPC_Data value) {
			if(value.index == npcIndex)
			{
				npcData = value;
				return true;
			}

			return false;
		});

		// Counts keys over all trade entries. This local shadows the pool size, so the check below
		// names TradePanalManager.maxCnt explicitly.
		int maxCnt = 0;
		
		for(int i = 0; i < tfTradeItemGrid.childCount; ++i)
		{
			tfTradeItemGrid.GetChild(i).gameObject.SetActive(false);
		}
		

		for(int i = 0; i < npcData.tradeDataList.Count; ++i)
		{
			for(int j = 0; j < npcData.tradeDataList[i].tradeItemDataList.Count; ++j)
			{
				foreach(string key in npcData.tradeDataList[i].tradeItemDataList[j].dicData.Keys)
				{
					maxCnt++;
				}				
			}
		}
		
		// Every button was hidden above, so on overflow the list stays empty. For example, 32 keys
		// in all is above 30, and nothing is shown.
		if(maxCnt > TradePanalManager.maxCnt) return;
		
		int count = 0;
		ITEM_INDEX itemIndex;
		int slotIndex = 0;

		
		for(int i = 0; i < npcData.tradeDataList.Count; ++i)
		{
			for(int j = 0; j < npcData.tradeDataList[i].tradeItemDataList.Count; ++j)
			{
				foreach(string key in npcData.tradeDataList[i].tradeItemDataList[j].dicData.Keys)
				{
					// Each key fills the next pooled button in order. The item is built from the
					// entry's index and its lowercase name with count 1, and the key goes to
					// SetTradeItem.
					itemIndex = npcData.tradeDataList[i].tradeItemDataList[j].index;

					objTradeItemList[count].GetComponent<TradeItemBtn>().SetItem(new Item(itemIndex, itemIndex.ToString().ToLower(), 1), PANAL_STATE.ON_TRADE_PANAL);
					objTradeItemList[count].GetComponent<TradeItemBtn>().SetTradeItem(key);

					objTradeItemList[count].SetActive(true);

					count++;
				}				
			}
		}



		// Grid Reposition
		if(bReflash)
		{
			corCombinedItemGridBlank = CorCombinedItemGridBlank();
			
			StartCoroutine(corCombinedItemGridBlank);	
			
			bReflash = false;
		}

		tfTradeItemGrid.GetComponent<UIGrid>().enabled = true;
	}	
	
	private IEnumerator CorCombinedItemGridBlank(bool init = false)
	{
		if(init) yield break;
		
		yield return new WaitForEndOfFrame();
		
		tfTradeItemGrid.GetComponent<UIGrid>().Reposition();
		
		tfTradeItemGrid.parent.GetComponent<UIPanel>().alpha = 0;
		
		yield return new WaitForEndOfFrame();

		TweenAlpha.Begin(tfTradeItemGrid.parent.gameObject, 0.25f, 1, 0);
	}	
	
	public override void In()
	{
		base.In();
		
		ShareInternalDataManager.instance.panalState = PANAL_STATE.ON_TRADE_PANAL;
		
		ItemPanalManager.instance.In();
		ItemPanalManager.instance.ActiveBluePrintItemView(true);
		
		sbMixedItem.value = 0;
		
		MonoSingleton<GemDepthController>.instance.SetMinDepth();

		// Buttons are activated here, before the fade coroutine runs its Reposition.
		UpdateTradeItemBtns();
		
		StartCoroutine(CorTradeItemGridBlank());
	}
	
	public override void Out()
	{
		ShareInternalDataManager.instance.panalState = PANAL_STATE.NONE;

		base.Out();
		
		MonoSingleton<GemDepthController>.instance.SetMaxDepth();
	}

	/// <summary>
	/// Hides the scroll view's root for one frame, shows it again, resets the scroll bar and
	/// repositions the grid. It then sets the panel's alpha to 0 and, a frame later, fades it to 1
	/// over 0.25 seconds.
	/// </summary>
	private IEnumerator CorTradeItemGridBlank()
	{
		tfTradeItemGrid.parent.parent.gameObject.SetActive(false);
		
		yield return new WaitForEndOfFrame();
		
		tfTradeItemGrid.parent.parent.gameObject.SetActive(true);
		
		sbMixedItem.value = 0;
		sbMixedItem.alpha = 1;
		
		tfTradeItemGrid.GetComponent<UIGrid>().Reposition();
		
		tfTradeItemGrid.parent.GetComponent<UIPanel>().alpha = 0;
		
		yield return new WaitForEndOfFrame();

		TweenAlpha.Begin(tfTradeItemGrid.parent.gameObject, 0.25f, 1, 0);		
	}		
}
