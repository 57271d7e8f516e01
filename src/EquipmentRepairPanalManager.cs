/*
 * Shows what repairing one equipment item costs and performs the repair. UpdateItem resolves the
 * blueprint by name, fills a fixed pool of source buttons with the workbench requirement and each
 * needed resource, and shows the current condition as a colored percent. Repair spends the
 * resources, restores full condition, refreshes the stored item button, saves and closes. Callers
 * set dataA and objStoredItemBtn, and UpdateItem must run before Repair because Repair reads
 * equipmentData and bluePrintData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public class EquipmentRepairPanalManager : DefaultPanal {
	
	public static EquipmentRepairPanalManager instance;


	public UISprite spTargetA;
	public UILabel lbBeforeCondition;

	public Transform tfGrid;
	public UIScrollBar sbBluePrint;

	public UILabel lbTitle;
	public UILabel lbUpgrade;

	[HideInInspector]
	public GameObject objStoredItemBtn;
	
	private EquipmentBlueprintData equipmentData;
	public EquipmentData dataA;

	private List<GameObject> objSourceItemList = new List<GameObject>();

	private EquipmentBlueprintData bluePrintData;
	
	private Item curItem;
	
	private readonly int infoItemInterval = 150;

	/// <summary>
	/// Becomes false in UpdateBluePrintItem once any cost or the workbench tier is unmet, and
	/// Repair refuses to run while it is false.
	/// </summary>
	private bool upgradeAble = true;
	
	public override void Awake()
	{
		instance = this;
		base.Awake();
	}

	void Start(){
		InitSourceItemList();
		
	}

	public void SetText(string title, string upgrade){
		this.lbTitle.text = title;
		this.lbUpgrade.text = upgrade;
	}

	public void Reset(){
		ResetBluePrintItem();

		objStoredItemBtn = null;
		curItem = null;

		upgradeAble = true;
	}

	public void ResetBluePrintItem(){

		for(int i=0;i<objSourceItemList.Count;i++){
			objSourceItemList[i].SetActive(false);
		}
	}

	/// <summary>
	/// Enum.Parse on the upper-cased name throws if ITEM_INDEX has no such member, and Find yields
	/// null for bluePrintData when no blueprint matches.
	/// </summary>
	public void UpdateItem(Item item){
		EquipmentData data = LocalData.equipmentDataList.Find(value => value.name.Equals(item.name));

		bluePrintData = LocalData.equipmentBlueprintDataList.Find(value => value.name.Equals(item.name));
		
		ITEM_INDEX index = (ITEM_INDEX)Enum.Parse(typeof(ITEM_INDEX), item.name.ToUpper());
		
		UpdateBluePrintItem(new Item(index,item.name, 1, item.native_id, bluePrintData.reqTier));
		
		SetTarget(dataA);
	}
	
	private void SetTarget(EquipmentData dataA){
		spTargetA.spriteName = dataA.name;
		
		// Example: condition 30 of 40 gives 3000 / 40 = 75, shown as 75%.
		int beforeCondition = Mathf.RoundToInt( dataA.condition * 100 / dataA.max_condition);
		
		if(beforeCondition == 0){
			beforeCondition = 0;
		}
		
		lbBeforeCondition.text = beforeCondition.ToString() + "%";
		
		// With lowValue 0.5 and demagedValue 0.2, 75 is fine and 30 is low. A value of 20 or less
		// is damaged, because the middle band excludes both bounds.
		if(ShareInternalDataManager.instance.lowValue * 100f <= beforeCondition)
			lbBeforeCondition.color = ShareInternalDataManager.instance.fineColor;
		else if(ShareInternalDataManager.instance.demagedValue * 100f < beforeCondition && beforeCondition < ShareInternalDataManager.instance.lowValue * 100f)
			lbBeforeCondition.color = ShareInternalDataManager.instance.lowColor;
		else
			lbBeforeCondition.color = ShareInternalDataManager.instance.demagedColor;
		
	}
	
	/// <summary>
	/// Captures the grid children present at Start as a fixed pool. Rows are never created, so the
	/// pool size caps how many requirements can show.
	/// </summary>
	private void InitSourceItemList(){
		for(int i=0;i<this.tfGrid.childCount;i++){
			objSourceItemList.Add(tfGrid.GetChild(i).gameObject);
		}
	}

	public void UpdateBluePrintItem(Item item)
	{
		int activeAmount = 0;
		int nextIndex = 0;
		string name = string.Empty;
		bool resourceLack = false;
		curItem = item;
		upgradeAble = true;
		
		// ForEach keeps the last blueprint whose name matches.
		LocalData.equipmentBlueprintDataList.ForEach(value => 
		{
			if(value.name.Equals(item.name))
				equipmentData = value;
		});
		
		activeAmount = equipmentData.Total();
		
		for(int i=0;i<activeAmount;i++)
		{
			objSourceItemList[i].SetActive(true);
		}
		
		nextIndex = 0;
		
		// The workbench row takes slot 0 only when the tier is positive and the bench has not
		// reached it, and that row is always flagged as lacking.
		if(equipmentData.reqTier > 0 && LocalData.curWorkbenchLevel < equipmentData.reqTier){
			objSourceItemList[nextIndex].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName("workbench")
			                                                                            ,"workbench",1,item.reqTier),true);  
			
			nextIndex++;
		}
		
		
		// Example: bench 1 and a tier 2 blueprint needing wood 3, stone 0 and iron 2 give slot 0
		// workbench, slot 1 wood and slot 2 iron. Stone is skipped, the rest of the pool is
		// hidden, and upgradeAble ends false.
		foreach(KeyValuePair<string, int> kv in equipmentData.dicData)
		{
			if(kv.Value > 0){
				
				name = kv.Key;
				
				// resourceLack is decided per row, but upgradeAble stays false once any row lacks.
				if(kv.Value > LocalData.curItemsDic[name]){
					resourceLack = true;
					upgradeAble = false;
				}
				else{
					resourceLack = false;
				}
				objSourceItemList[nextIndex].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(name),name,kv.Value, -1), resourceLack);
				objSourceItemList[nextIndex].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(LocalData.curItemsDic[name], resourceLack);
				
				nextIndex++;
			}
		}

		if(LocalData.curWorkbenchLevel >= equipmentData.reqTier){

		}else{
			upgradeAble = false;
			curItem.robbyObjectIndex = ROBBY_OBJECT_INDEX.WORKBENCH;
		}

		
		for(;nextIndex<objSourceItemList.Count;nextIndex++){
			objSourceItemList[nextIndex].SetActive(false);
		}
		
		// Alpha 0 leaves the panel invisible until In fades it to 1.
		if(objTargetPanal != null){
			objTargetPanal.GetComponent<UIPanel>().alpha = 0f;
		}else{
			GetComponent<UIPanel>().alpha = 0f;
		}
			
		tfGrid.GetComponent<UIGrid>().Reposition();
		
		tfGrid.GetComponent<UIGrid>().repositionNow = true;
		
		sbBluePrint.value = 0;
	}

	public override void In()
	{
		base.In();

    }

	public override void Out()
	{
		base.Out();

    }

	public void Repair(){
		
		if(!upgradeAble){
			
			Message.instance.ActiveMessage( MESSAGE_STATE.not_enough_resources, 1, 0.2f, Color.red );
			
			return;
		}
		
		AudioManager.instance.OneShot( SOUND_ONESHOT.EQUIPMENT_CREATE );
		
		dataA.condition = dataA.max_condition;
		
		int amount = 0;
		
		
		foreach(KeyValuePair<string, int> kv in equipmentData.dicData)
		{
			if(kv.Value > 0)
			{
				amount = LocalData.curItemsDic[kv.Key];
				
				amount = amount - kv.Value;
				
				LocalData.curItemsDic[kv.Key] = amount;
				
				// SubtractItem receives the count left after the cost, the same value just written
				// to curItemsDic.
				GameManager.instance.SubtractItem(kv.Key, amount);
			}
		}

		objStoredItemBtn.GetComponent<StoredItemBtn>().SetEquipmentData(dataA);
		// The count argument is max_condition, and the tier comes from the bluePrintData set in
		// UpdateItem.
		objStoredItemBtn.GetComponent<StoredItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(dataA.name), dataA.name
		                                                                ,dataA.max_condition, dataA.native_id, bluePrintData.reqTier)
		                                                       , false);
		objStoredItemBtn.GetComponent<StoredItemBtn>().UpdateCondition();
		
		StringBuilder sb = new StringBuilder();
		sb.Append( LocalData.languagePack.GetGeneralizationText(dataA.name) );
		sb.Append( " " );
		sb.Append( LocalData.languagePack.messagesDic[MESSAGE_STATE.repair_success.ToString()] );
		
		Message.instance.ActiveMessage( sb.ToString(), 1, 0.2f, Color.yellow );
		
		LocalData.instance.SaveEquipmentItem();
		
		// 장비 수리되었을 때 상태 표시
		EquipmentStateUI.instance.CheckAll();
		
		Out();
		
	}
}
