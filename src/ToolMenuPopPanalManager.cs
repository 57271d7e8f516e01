/*
 * Drives a popup panel for a single placed tool that makes it, upgrades it, or harvests and
 * re-stocks it. In() records the tool, hides every section and then shows only the parts for the
 * menu type, filling the ingredient list from LocalData. Ok() then commits the matching action
 * through ToolsManager and GameManager, closes this panel and the tool menu beneath it, and saves.
 * The requirement tier chosen in In() is stored in curReqTier and curtoolUpgradeData, and Ok()
 * charges from those same fields. A slot item can be picked, removed or swapped from the list
 * between those two calls. clickedToolBtnIndex has to be set before In() or Ok() run, because the
 * tool data is looked up by it.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single scene instance reached through the static field; NGUI widgets are wired in the inspector.
/// </summary>
public class ToolMenuPopPanalManager : DefaultPanal
{
	/// <summary>
	/// Assigned in Awake, so other panels can call this one only after it has awoken.
	/// </summary>
	public static ToolMenuPopPanalManager instance;

	public UILabel lbTitle;

	public GameObject objSlotsRoot;
	public GameObject objSingleSlotRoot;
	public Transform tfSingleSlot;
	public GameObject objNowTakeFocus;
	public UISprite spToolImg;
	/// <summary>
	/// These three are copied in by In() and read by every later handler until the next In().
	/// </summary>
	[HideInInspector] public TOOL_TYPE toolType;
	[HideInInspector] public TOOL_MENU_TYPE toolMenuType;
	[HideInInspector] public ToolData toolData;

	public GameObject objScrollView;
	public Transform objScrollViewFoucs;
	public UIGrid grid;
	/// <summary>
	/// Child transforms of the grid, cached once in Awake; each one carries a SourceItemBtn and
	/// shows one ingredient or one plantable item.
	/// </summary>
	private List<Transform> tfScrollViewItemList = new List<Transform>();

	public GameObject objInfo;
	public UILabel lbInfo;

	public UIWidget wgOk;
	public BoxCollider collOk;
	public UILabel lbOk;
	/// <summary>
	/// Reset to false at the start of In() and raised by any branch that blocks the action; In()
	/// ends with SetOk(!notUseOk).
	/// </summary>
	private bool notUseOk;

	/// <summary>
	/// Filled by UpdateScrollView; Ok() charges the recipe at curReqTier from this object for MAKE
	/// and UPGRADE.
	/// </summary>
	private ToolUpgradeData curtoolUpgradeData;

	/// <summary>
	/// The slot widget of the open tool; null means no slot is in use, which Cancel() and
	/// ClickedScrollViewSourceItemBtn() check first.
	/// </summary>
	private ToolMenuSlot curSelectedMenuSlot;
	//하나의 아이템을 선택하고 다른 선택하면 바꿔줌.
	private ItemDataByTool selectedSourceItemData;
	/// <summary>
	/// Last item placed into the slot; Out() clears it so the same-item shortcut does not carry
	/// over into the next opening.
	/// </summary>
	private ItemDataByTool beforeSelectedSourceItemData;
	private int curReqTier = -1;
	/// <summary>
	/// Not assigned in this class, so the caller must set it before opening the panel.
	/// </summary>
	public int clickedToolBtnIndex = -1;


	//플랜트가 가능한 아이템인덱스 리스트
	private ITEM_INDEX[] plantAbleArrByFarm = new ITEM_INDEX[]{ITEM_INDEX.BERRY, ITEM_INDEX.POTATO, ITEM_INDEX.CORN, ITEM_INDEX.WHEAT};
	/// <summary>
	/// Item choices offered by UpdateScrollViewBySetup; the trap and drying rack lists hold the
	/// same three meats.
	/// </summary>
	private ITEM_INDEX[] plantAbleArrByDryingRack = new ITEM_INDEX[]{ITEM_INDEX.MEAT, ITEM_INDEX.SMALL_MEAT, ITEM_INDEX.MONSTER_MEAT};
	private ITEM_INDEX[] plantAbleArrByBirdTrap = new ITEM_INDEX[]{ITEM_INDEX.MEAT, ITEM_INDEX.SMALL_MEAT, ITEM_INDEX.MONSTER_MEAT};

	//PlantedData의 최대갯수.
	private const int farmPlantCnt = 2;
	/// <summary>
	/// Items used per plant action: 2 for a farm, 1 for a trap or drying rack, both for the list
	/// and for the amount subtracted.
	/// </summary>
	private const int defaultPlantCnt = 1;


	/// <summary>
	/// Kept so a new harvest effect can stop the one still running before it starts.
	/// </summary>
	private IEnumerator corItemTakeEffect;

	/// <summary>
	/// The grid children are cached once, so buttons added to the grid after Awake are never used.
	/// </summary>
	void Awake()
	{
		instance = this;
		for(int cnt = 0; cnt < grid.transform.childCount; cnt++)
		{
			tfScrollViewItemList.Add(grid.transform.GetChild(cnt));
		}
	}


	/// <summary>
	/// Returns every cached list button to its blank state; Out() calls this on close.
	/// </summary>
	void Reset()
	{
		for(int cnt = 0; cnt < tfScrollViewItemList.Count; cnt++)
		{
			tfScrollViewItemList[cnt].GetComponent<SourceItemBtn>().Reset();
		}

	}




	/// <summary>
	/// Shows or hides every optional section together; In() hides them all and then switches on
	/// only the ones its case needs.
	/// </summary>
	private void SetActiveAll(bool value)
	{
		objSlotsRoot.SetActive(value);
		objSingleSlotRoot.SetActive(value);
		objNowTakeFocus.SetActive(value);
		objScrollView.SetActive(value);
		objScrollViewFoucs.gameObject.SetActive(value);
		tfSingleSlot.GetComponent<ToolMenuSlot>().SetActiveByRemove(value);
		objInfo.SetActive(value);
	}

	/// <summary>
	/// Remaining growth turns tell the state for the TAKE tools: above 0 still growing, -1 empty,
	/// anything else (such as 0) ready to collect.
	/// </summary>
	public void In(TOOL_TYPE toolType, TOOL_MENU_TYPE toolMenuType, ToolData toolData)
	{
		base.In();

		this.toolType = toolType;
		this.toolMenuType = toolMenuType;
		this.toolData = toolData;



		this.notUseOk = false;
		// Hiding everything first means no section stays visible from the previous menu type.
		SetActiveAll(false);

		// This early enable is overridden by SetOk(!notUseOk) at the end of the method.
		SetOk(true);

		// For example, TOOL_TYPE.FARM gives the sprite "tool_farm", while the title key stays the
		// unchanged enum name "FARM".
		spToolImg.spriteName = "tool_"+toolType.ToString().ToLower();
		lbTitle.text = LocalData.languagePack.commonDic[toolType.ToString()];

		switch(toolMenuType)
		{
			case TOOL_MENU_TYPE.MAKE:
				objInfo.SetActive(true);
				objScrollView.SetActive(true);
				SetMake();
				// Make always reads tier 0 of the tool's upgrade table, so curReqTier becomes 0.
				UpdateScrollView(0);

				lbOk.text = LocalData.languagePack.commonDic["make"];


				break;
			case TOOL_MENU_TYPE.UPGRADE:
				objInfo.SetActive(true);
				objScrollView.SetActive(true);
				SetUpgrade();


				lbOk.text = LocalData.languagePack.commonDic["upgrade_tool"];

				break;

			case TOOL_MENU_TYPE.TAKE:
				objSlotsRoot.SetActive(true);

				switch(toolType)
				{
					//에너지 부스터 벌집용.
					case TOOL_TYPE.BEEHIVE:
						objSingleSlotRoot.SetActive(true);

						curSelectedMenuSlot = tfSingleSlot.GetComponent<ToolMenuSlot>();
						// Only the first planted entry is shown for the beehive; its image is
						// always honey whatever is stored.
						curSelectedMenuSlot.PlantedData = toolData.plantedDataList[0];
						curSelectedMenuSlot.SetImg(ITEM_INDEX.HONEY.ToString().ToLower());
						curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.BEEHIVE], toolData.plantedDataList[0].remainGrowthTurn);

						lbOk.text = LocalData.languagePack.commonDic["harvest"];

						//수확할 수 없으니 Ok 비활성화.
						if(toolData.plantedDataList[0].remainGrowthTurn > 0)
						{
							// Still growing, so harvest is blocked and the setup description is
							// shown instead.
							this.notUseOk = true;
							objInfo.SetActive(true);
							SetSetup();
						}
						else
						{
							objNowTakeFocus.SetActive(true);
						}

						
						break;
					//농장, 올무, 건조대.
					case TOOL_TYPE.FARM:
						objSingleSlotRoot.SetActive(true);
						curSelectedMenuSlot = tfSingleSlot.GetComponent<ToolMenuSlot>();
						curSelectedMenuSlot.PlantedData = toolData.plantedDataList[0];

						//스크롤뷰 셋팅.
						UpdateScrollViewBySetup(toolType);


						// The slot image follows the planted item, even for an empty entry, before
						// the branches below adjust it.
						ITEM_INDEX indexByFarm = toolData.plantedDataList[0].plantedItemIndex;

						curSelectedMenuSlot.SetImg(indexByFarm.ToString().ToLower());
						curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.FARM], toolData.plantedDataList[0].remainGrowthTurn);

						// Growing: the remove button on the slot is shown and Ok stays dimmed.
						if(toolData.plantedDataList[0].remainGrowthTurn > 0)
						{
							notUseOk = true;
							// Upgrade 혹은 Setting을 할 수 없으니, Ok 비활성화.
							curSelectedMenuSlot.SetActiveByRemove(true);
							objInfo.SetActive(true);
							SetTurnRemain();
						}
						else if(toolData.plantedDataList[0].remainGrowthTurn == -1)
						{
							// Empty: the slot is cleared and the item list is shown so the player
							// can pick one; Ok turns on only after a valid pick.
							curSelectedMenuSlot.Reset();
							objScrollView.SetActive(true);
							lbOk.text = LocalData.languagePack.commonDic["plant"];
							//수확할 수 없으니 Ok 비활성화.
							this.notUseOk = true;

							objInfo.SetActive(true);
							SetSetup();
						}
						else
						{
							lbOk.text = LocalData.languagePack.commonDic["harvest"];
							objNowTakeFocus.SetActive(true);
						}
						break;
					case TOOL_TYPE.TRAP:
						objSingleSlotRoot.SetActive(true);

						curSelectedMenuSlot = tfSingleSlot.GetComponent<ToolMenuSlot>();


						//슬롯 셋팅
						curSelectedMenuSlot.PlantedData = toolData.plantedDataList[0];

						//스크롤뷰 셋팅.
						UpdateScrollViewBySetup(toolType);


						ITEM_INDEX indexByTrap = toolData.plantedDataList[0].plantedItemIndex;



						curSelectedMenuSlot.SetImg(indexByTrap.ToString().ToLower());
						curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.TRAP], toolData.plantedDataList[0].remainGrowthTurn);


						// Same three-way state check as the farm, with the bait label for the
						// empty case.
						if(toolData.plantedDataList[0].remainGrowthTurn > 0)
						{
							notUseOk = true;
							curSelectedMenuSlot.SetActiveByRemove(true);
							objInfo.SetActive(true);
							SetTurnRemain();
						}
						else if(toolData.plantedDataList[0].remainGrowthTurn == -1)
						{
							curSelectedMenuSlot.Reset();
							objScrollView.SetActive(true);
							lbOk.text = LocalData.languagePack.commonDic["bait"];
							//수확할 수 없으니 Ok 비활성화.
							this.notUseOk = true;


							objInfo.SetActive(true);
							SetSetup();
						}
						else
						{
							// Ready: the slot shows the predicted catch of the trap in place of
							// the bait.
							curSelectedMenuSlot.SetImg(curSelectedMenuSlot.PlantedData.predicationData.itemIndex.ToString().ToLower());
							curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.TRAP], toolData.plantedDataList[0].remainGrowthTurn);
							lbOk.text = LocalData.languagePack.commonDic["take"];
							objNowTakeFocus.SetActive(true);
						}
						break;
					case TOOL_TYPE.DRYING_RACK:
						objSingleSlotRoot.SetActive(true);

						curSelectedMenuSlot = tfSingleSlot.GetComponent<ToolMenuSlot>();

						curSelectedMenuSlot.PlantedData = toolData.plantedDataList[0];
						//스크롤뷰 셋팅.
						UpdateScrollViewBySetup(toolType);



						ITEM_INDEX indexByDryingRack = toolData.plantedDataList[0].plantedItemIndex;
						curSelectedMenuSlot.SetImg(indexByDryingRack.ToString().ToLower());
						curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.DRYING_RACK], toolData.plantedDataList[0].remainGrowthTurn);

						// Same three-way state check as the farm and trap.
						if(toolData.plantedDataList[0].remainGrowthTurn > 0)
						{
							notUseOk = true;
							curSelectedMenuSlot.SetActiveByRemove(true);
							objInfo.SetActive(true);
							SetTurnRemain();
						}
						else if(toolData.plantedDataList[0].remainGrowthTurn == -1)
						{
							curSelectedMenuSlot.Reset();
							objScrollView.SetActive(true);
							lbOk.text = LocalData.languagePack.commonDic["dry"];
							//수확할 수 없으니 Ok 비활성화.
							this.notUseOk = true;

							objInfo.SetActive(true);
							SetSetup();
						}
						else
						{
							string dryingMeatImgName = null;
							// Maps each meat to its jerky sprite; any other planted item leaves
							// the name null.
							switch(toolData.plantedDataList[0].plantedItemIndex)
							{
								case ITEM_INDEX.SMALL_MEAT:
									dryingMeatImgName = "small_jerky";
									break;
								case ITEM_INDEX.MEAT:
									dryingMeatImgName = "jerky";
									break;
								case ITEM_INDEX.MONSTER_MEAT:
									dryingMeatImgName = "monster_jerky";
									break;
							}
							curSelectedMenuSlot.SetImg(dryingMeatImgName);
							curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.DRYING_RACK], toolData.plantedDataList[0].remainGrowthTurn);
							lbOk.text = LocalData.languagePack.commonDic["take"];
							objNowTakeFocus.SetActive(true);
						}

						break;
				}


				break;
		}
		// Any branch or shortage that set notUseOk leaves Ok dimmed and unclickable.
		SetOk(!notUseOk);
		// Colliders of the tool menu underneath stay off while this popup is open; every closing
		// path in this class turns them back on.
		ToolMenuPanalManager.instance.SetColliderAll(false);
	}

	/// <summary>
	/// Closing clears the remembered selection and blanks all list buttons.
	/// </summary>
	public void Out()
	{
		base.Out();
		beforeSelectedSourceItemData = null;
		Reset();
	}

	/// <summary>
	/// Disabled means the collider is off and the button is drawn at 25% opacity.
	/// </summary>
	private void SetOk(bool able)
	{
		collOk.enabled = able;
		if(able) wgOk.alpha = 1;
		else wgOk.alpha = 0.25f;
	}

	/// <summary>
	/// Hides every cached button; the fill methods then show only as many as they have entries.
	/// </summary>
	private void ResetsScrollViewItem()
	{
		foreach (var item in tfScrollViewItemList)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the ingredient list for one tier of the tool's upgrade table, one button per
	/// requirement, in the dictionary's order.
	/// </summary>
	private void UpdateScrollView(int reqTier)
	{
		ResetsScrollViewItem();

		// The tool type must have an entry in toolUpgradeDataList and the tier must exist in
		// upgradeData, or the lookups below fail.
		curtoolUpgradeData = LocalData.toolUpgradeDataList.Find(value => value.toolType == toolType);
		curReqTier = reqTier;
		int informationCnt = 0;
		int playerHasItemCount = 0;
		bool isLack = true;
		//해당하는 도구의 업그레이드 딕셔너리.
		foreach (var item in curtoolUpgradeData.upgradeData[curReqTier].dicData)
		{
			//다 초기화했으니 현재 Count 갯수만큼 활성화.
			tfScrollViewItemList[informationCnt].gameObject.SetActive(true);
			//플레이어가 가지고있는 아이템 갯수
			playerHasItemCount = LocalData.curItemsDic[item.Key];

			//부족할때처리.
			if(playerHasItemCount < item.Value)
			{
				isLack = true;
				// One short ingredient is enough to dim Ok. For example, needing 5 wood while
				// holding 3 marks that button as lacking and blocks the action.
				notUseOk = true;
			}
			else
			{
				isLack = false;
			}
			tfScrollViewItemList[informationCnt].GetComponent<SourceItemBtn>().SetItem(new Item(LocalData.instance.GetItemIndexToName(item.Key), item.Key, item.Value), isLack);
			tfScrollViewItemList[informationCnt].GetComponent<SourceItemBtn>().ItemMaxCountUpdate(playerHasItemCount, isLack);

			informationCnt++;
		}
	}

	/// <summary>
	/// Fills the list with the items the given tool accepts, each marked with how many the player
	/// owns and how many one plant uses.
	/// </summary>
	private void UpdateScrollViewBySetup(TOOL_TYPE toolType)
	{
		ResetsScrollViewItem();

		ITEM_INDEX[] itemArrByTool = null;
		int maxCount = 1;
		switch(toolType)
		{
			case TOOL_TYPE.FARM:
				itemArrByTool = plantAbleArrByFarm;
				maxCount = farmPlantCnt;
				break;
			case TOOL_TYPE.TRAP:
				itemArrByTool = plantAbleArrByBirdTrap;
				maxCount = defaultPlantCnt;
				break;
			case TOOL_TYPE.DRYING_RACK:
				itemArrByTool = plantAbleArrByDryingRack;
				maxCount = defaultPlantCnt;
				break;
		}

		int informationCnt = 0;
		int cnt = 0;
		bool isLack = false;
		string itemName;

		// Needs at least as many cached buttons as the array has items; each item name must also
		// exist as a key in curItemsDic, since the dictionary indexer throws otherwise.
		foreach (var item in itemArrByTool)
		{
			itemName = item.ToString().ToLower();
			//다 초기화했으니 현재 Count 갯수만큼 활성화.
			tfScrollViewItemList[informationCnt].gameObject.SetActive(true);
			//부족할때처리.
			if(LocalData.curItemsDic[itemName] > 0)
			{
				isLack = false;
				cnt++;
			}
			else
			{
				isLack = true;
			}

			// The owned count and maxCount passed here are what ClickedScrollViewSourceItemBtn
			// compares to accept or reject a pick.
			tfScrollViewItemList[informationCnt].GetComponent<SourceItemBtn>().ItemDataByTool = new ItemDataByTool(item, this.toolType, this.toolMenuType, LocalData.curItemsDic[itemName], maxCount);
			tfScrollViewItemList[informationCnt].GetComponent<SourceItemBtn>().SetItemBytool(new Item(item, itemName, maxCount));

			informationCnt++;
		}
	}

	/// <summary>
	/// Only the description text is set for the make view; the ingredient list comes from
	/// UpdateScrollView(0).
	/// </summary>
	private void SetMake()
	{
		ToolUpgradeData data = LocalData.toolUpgradeDataList.Find(value => value.toolType == toolType);

		//이미지 설정	
		string imgName = "tool_"+toolType.ToString().ToLower();

		//설명.
		lbInfo.text = data.desc;
	}

	/// <summary>
	/// Reads the tool's current tier by clickedToolBtnIndex and lists the requirements two entries
	/// above it; a tool at tier 0 is charged from upgradeData[2].
	/// </summary>
	private void SetUpgrade()
	{
		ToolUpgradeData data = LocalData.toolUpgradeDataList.Find(value => value.toolType == toolType);
		ToolData toolData = ToolsManager.instance.GetToolData(clickedToolBtnIndex);
		lbInfo.text = data.descByUpgrade;

		UpdateScrollView(toolData.tier+2);
	}


	/// <summary>
	/// Shown while the tool waits for an item or while the beehive is still filling.
	/// </summary>
	private void SetSetup()
	{
		ToolUpgradeData data = LocalData.toolUpgradeDataList.Find(value => value.toolType == toolType);
		lbInfo.text = data.descBySetup;
	}


	/// <summary>
	/// Shown while a farm, trap or drying rack is still counting down.
	/// </summary>
	private void SetTurnRemain()
	{
		ToolUpgradeData data = LocalData.toolUpgradeDataList.Find(value => value.toolType == toolType);
		lbInfo.text = data.descByTurnRemain;
	}

	//프레임 버그때문에 어쩔 수 없다.
	public void SetScrollViewBtnFoucs(Transform btnTransform)
	{
		// The marker is hidden at once and reparented only at the end of the frame, so it never
		// appears at its old spot.
		objScrollViewFoucs.gameObject.SetActive(false);
		StartCoroutine(CorSetScrollViewBtnFoucs(btnTransform));
	}

	/// <summary>
	/// Parents the marker to the clicked button and centres it there before showing it again.
	/// </summary>
	private IEnumerator CorSetScrollViewBtnFoucs(Transform btnTransform)
	{
		yield return new WaitForEndOfFrame();
		objScrollViewFoucs.parent = btnTransform;
		objScrollViewFoucs.localPosition = Vector3.zero;
		objScrollViewFoucs.gameObject.SetActive(true);
	}

	//슬롯에서 제거 버튼인지 도구에서 제거 버튼인지 구별.
	public void RemoveCallBySlot()
	{
		// The panel type is set before the dialog opens, so the answer can be routed back to slot
		// removal.
		YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TOOL_MENU_SLOT_CONFIRM;
		switch(toolType)
		{
			case TOOL_TYPE.FARM:
				YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["remove_crop_title"], LocalData.languagePack.confirmPanalDic["remove_crop_text"], LocalData.languagePack.commonDic["ok"],LocalData.languagePack.commonDic["cancel"]);
				break;
			case TOOL_TYPE.TRAP:
				YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["remove_bait_title"], LocalData.languagePack.confirmPanalDic["remove_bait_text"], LocalData.languagePack.commonDic["ok"],LocalData.languagePack.commonDic["cancel"]);
				break;
			case TOOL_TYPE.DRYING_RACK:
				YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["remove_drying_meat_title"], LocalData.languagePack.confirmPanalDic["remove_drying_meat_text"], LocalData.languagePack.commonDic["ok"],LocalData.languagePack.commonDic["cancel"]);
				break;
		}
	}

	/// <summary>
	/// Commits the action for the current menu type. SET_UP does nothing except the final save.
	/// </summary>
	public void Ok()
	{
		switch(this.toolMenuType)
		{
			case TOOL_MENU_TYPE.SET_UP:
				break;
				case TOOL_MENU_TYPE.TAKE:
					switch(toolType)
					{
						case TOOL_TYPE.BEEHIVE:
						{
							// The beehive path runs without a turn check; In() has already dimmed
							// Ok while the hive is still growing.
							ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);
							//무조건 사용하니까 일단 맞춰주고.
							ToolsManager.instance.PredicateCrops(data);

							//인벤토리가 꽉찼는지도 체크해서 리절트를 전부 받을수 없으면 선물상자있는 팝업 실행시키기.
							if(ItemPanalManager.instance.CheckBackpackFull() && LocalData.instance.GetCommonItem(ToolsManager.instance.GetPredicateCrop(data).itemIndex) == 0)
							{
								// A full bag blocks the harvest unless a stack of that item
								// already exists; the method returns before closing or saving.
								MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
								return;
							}
							//델타 업데이트는 여기서만.
							curSelectedMenuSlot.Reset();

							// TakeCrops supplies the item and count that the effect and the
							// inventory both use.
							HarvestData harvestData = ToolsManager.instance.TakeCrops(data);
							//타이밍 때문에 여기서 타입.
							if(corItemTakeEffect != null) StopCoroutine(corItemTakeEffect);
							// A harvest of 3 spawns three pickup effects 0.25 s apart at the tool
							// button's position.
							corItemTakeEffect = CorItemTakeEffect(harvestData.count, ToolMenuPanalManager.instance.objToolBtnArr[clickedToolBtnIndex].transform.position, harvestData.itemIndex);
							StartCoroutine(corItemTakeEffect);

							//터치 사운드 
							MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BUSH);

							// Items go in directly; the coroutine above is only the visual.
							GameManager.instance.AddItemNoEffect(harvestData.itemIndex, harvestData.count);

							// The farm alarm is switched off once no tool has anything ready.
							if(!ToolsManager.instance.CheckThereIsFullTool())
							MonoSingleton<FarmAlarmUI>.instance.Disable();
							// The hive button is redrawn with the turns left after the take.
							ToolMenuPanalManager.instance.objToolBtnArr[data.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(data.plantedDataList[0].remainGrowthTurn, true);
						}
						break;

						default: //TOOL_TYPE.FARM, TOOL_TYPE.TRAP, TOOL_TYPE.DRYING_RACK
						{
							ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);
							// Zero turns means ready to collect; any other value goes to setting
							// up a new item.
							if(curSelectedMenuSlot.PlantedData.remainGrowthTurn == 0)
							{
								//인벤토리가 꽉찼는지도 체크해서 리절트를 전부 받을수 없으면 선물상자있는 팝업 실행시키기.
								if(ItemPanalManager.instance.CheckBackpackFull() && LocalData.instance.GetCommonItem(ToolsManager.instance.GetPredicateCrop(data).itemIndex) == 0)
								{
									MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.bag_is_full, 1, 0.2f, Color.red);
									return;
								}
								//델타 업데이트는 여기서만.
								curSelectedMenuSlot.Reset();

								HarvestData harvestData = ToolsManager.instance.TakeCrops(data);
								//타이밍 때문에 여기서 타입.
								if(corItemTakeEffect != null) StopCoroutine(corItemTakeEffect);
								corItemTakeEffect = CorItemTakeEffect(harvestData.count, ToolMenuPanalManager.instance.objToolBtnArr[clickedToolBtnIndex].transform.position, harvestData.itemIndex);
								StartCoroutine(corItemTakeEffect);

								//터치 사운드 
								MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BUSH);

								GameManager.instance.AddItemNoEffect(harvestData.itemIndex, harvestData.count);

								if(!ToolsManager.instance.CheckThereIsFullTool())
									MonoSingleton<FarmAlarmUI>.instance.Disable();
								// The button is redrawn as empty (-1) after the collect.
								ToolMenuPanalManager.instance.objToolBtnArr[data.clickedToolBtnIndex].GetComponent<ToolBtn>().UpdateTurn(-1, false);
							}
							//설정해야 한다.
							else
							{
								//인벤토리 계산.
								ToolsManager.instance.SetUpTool(data, 0);
								// Each planted entry gets a new prediction and takes its items
								// from the inventory. On a farm every entry passes -2 for its item
								// name, and a trap or rack passes -1.
								for(int cnt = 0; cnt < data.plantedDataList.Count; cnt++)
								{
									ToolsManager.instance.PredicateCrops(data);
									switch(data.toolType)
									{
										case TOOL_TYPE.FARM:
											GameManager.instance.SubTractItemWithCalculation(data.plantedDataList[cnt].plantedItemIndex.ToString().ToLower(), -farmPlantCnt);
											break;
										case TOOL_TYPE.TRAP:
											GameManager.instance.SubTractItemWithCalculation(data.plantedDataList[cnt].plantedItemIndex.ToString().ToLower(), -defaultPlantCnt);
											break;
										case TOOL_TYPE.DRYING_RACK:
											GameManager.instance.SubTractItemWithCalculation(data.plantedDataList[cnt].plantedItemIndex.ToString().ToLower(), -defaultPlantCnt);
											break;
									}
								}
								MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SETUP);

							}

						}
						break;
					}

				// Closing order: this popup, the lobby buttons, the tool menu, its buttons and
				// then its colliders, which undoes SetColliderAll(false) from In().
				instance.Out();
				GameManager.instance.RobbyBtnOverlapController(true);
				ToolMenuPanalManager.instance.Out();
				ToolMenuPanalManager.instance.ActiveAllToolBtn();
				ToolMenuPanalManager.instance.SetColliderAll(true);

				curSelectedMenuSlot = null;
				break;

			case TOOL_MENU_TYPE.UPGRADE:
				// Charges every requirement of the tier that was listed when the panel opened,
				// then raises the tool one tier.
				foreach (var item in curtoolUpgradeData.upgradeData[curReqTier].dicData)
				{
					GameManager.instance.SubTractItemWithCalculation(item.Key, -item.Value);
				}
				ToolsManager.instance.UpgradeTool(clickedToolBtnIndex);
				
				MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SAWING);
				instance.Out();
				GameManager.instance.RobbyBtnOverlapController(true);
				ToolMenuPanalManager.instance.Out();
				ToolMenuPanalManager.instance.ActiveAllToolBtn();
				ToolMenuPanalManager.instance.SetColliderAll(true);
				break;
			case TOOL_MENU_TYPE.MAKE:
				// Make charges the tier 0 recipe that In() listed, through the fields
				// UpdateScrollView filled.
				foreach (var item in curtoolUpgradeData.upgradeData[curReqTier].dicData)
				{
					GameManager.instance.SubTractItemWithCalculation(item.Key, -item.Value);
				}

				//Make에 순서를 보면, toolType을 저장하는 과정이 나와있다.
				ToolsManager.instance.Make(toolType, clickedToolBtnIndex);
				
				instance.Out();
				GameManager.instance.RobbyBtnOverlapController(true);
				ToolMenuPanalManager.instance.Out();
				ToolMenuPanalManager.instance.ActiveAllToolBtn();
				ToolMenuPanalManager.instance.SetColliderAll(true);

				// The button is refreshed only after the menus close, so it shows the newly made
				// tool.
				ToolMenuPanalManager.instance.UpdateToolBtn(clickedToolBtnIndex, toolType, true);

				MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SAWING);
				break;
		}


		ToolsManager.instance.SaveTools();
	}

	/// <summary>
	/// Spawns one pickup effect per collected item, 0.25 seconds apart; a loop of 0 spawns nothing.
	/// </summary>
	private IEnumerator CorItemTakeEffect(int loop, Vector3 pos, ITEM_INDEX itemIndex)
	{
		int cnt = 0;
		while(cnt < loop)
		{
			TakeItemManager.instance.MakeTakeItem(0, pos, itemIndex);
			yield return new WaitForSeconds(0.25f);
			cnt++;
		}	
	}

	/// <summary>
	/// Handles a pick from the item list. The pick is stored before any check, so
	/// RemoveAndChangeSlotItem sees the latest choice even if this method rejects it.
	/// </summary>
	public void ClickedScrollViewSourceItemBtn(ItemDataByTool itemDataByTool, Transform menuBtn)
	{
		this.selectedSourceItemData = itemDataByTool;
		if(curSelectedMenuSlot == null)
		{
			return;
		}
		else if(curSelectedMenuSlot.PlantedData.slotLock == true)
		{
			// A locked slot refuses any new item.
			DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["slot_is_full"], false);
			return;
		}
		// Each pick needs a full plant amount. On a farm (maxCount 2), holding 1 potato is refused
		// as not enough.
		if(itemDataByTool.count < itemDataByTool.maxCount)
		{
			DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.messagesDic["not_enough_resources"], false);
			return;
		}
		else
		{
			//터치 사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ITEM_CLICK);
			SetScrollViewBtnFoucs(menuBtn);

		switch(itemDataByTool.toolType)
		{
			// The three tool cases differ only in which growth-turn maximum fills the slot.
			case TOOL_TYPE.FARM:
				//슬롯이 언락상태가 아니라면, 무조건 Setting 가능.
				//슬롯이 언락상태라면, 심어진 Turn이 -1이어도 되면 Setting 가능.
				if(curSelectedMenuSlot.PlantedData.remainGrowthTurn <= -1 || curSelectedMenuSlot.PlantedData.slotLock == false)
				{
					//처음 값은 비교해서 예외처리
					if(beforeSelectedSourceItemData != null)
					{
						// Picking the item already in the slot only enables Ok again, leaving the
						// slot untouched.
						if(beforeSelectedSourceItemData.Equals(itemDataByTool) == true)
						{
							SetOk(true);
							return;
						}
					}
					// The slot's entry is filled at full growth turns, and its image and fill are
					// redrawn from it.
					curSelectedMenuSlot.PlantedData.plantedItemIndex = itemDataByTool.itemIndex;
					curSelectedMenuSlot.PlantedData.remainGrowthTurn = ToolData.MaxGrowthTurn[(int)TOOL_TYPE.FARM];
					ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);

					curSelectedMenuSlot.SetImg(curSelectedMenuSlot.PlantedData.plantedItemIndex.ToString().ToLower());
					curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.FARM], curSelectedMenuSlot.PlantedData.remainGrowthTurn);

					// Remembered so that a repeat pick of the same item takes the shortcut above.
					beforeSelectedSourceItemData = itemDataByTool;
					SetOk(true);
				}
				else
				{
					DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["slot_is_full"], false);
				}
				break;
			case TOOL_TYPE.TRAP:
				// Same steps as the farm, using the trap's growth-turn maximum.
				if(curSelectedMenuSlot.PlantedData.remainGrowthTurn <= -1 || curSelectedMenuSlot.PlantedData.slotLock == false)
				{
					//처음 값은 비교해서 예외처리
					if(beforeSelectedSourceItemData != null)
					{
						if(beforeSelectedSourceItemData.Equals(itemDataByTool) == true)
						{
							SetOk(true);
							return;
						}
					}
					curSelectedMenuSlot.PlantedData.plantedItemIndex = itemDataByTool.itemIndex;
					curSelectedMenuSlot.PlantedData.remainGrowthTurn = ToolData.MaxGrowthTurn[(int)TOOL_TYPE.TRAP];
					ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);

					curSelectedMenuSlot.SetImg(curSelectedMenuSlot.PlantedData.plantedItemIndex.ToString().ToLower());
					curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.TRAP], curSelectedMenuSlot.PlantedData.remainGrowthTurn);

					beforeSelectedSourceItemData = itemDataByTool;
					SetOk(true);
				}
				else
				{
					DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["slot_is_full"], false);
				}
				break;
			case TOOL_TYPE.DRYING_RACK:
				// Same steps as the farm, using the drying rack's growth-turn maximum.
				if(curSelectedMenuSlot.PlantedData.remainGrowthTurn <= -1  || curSelectedMenuSlot.PlantedData.slotLock == false)
				{
					//처음 값은 비교해서 예외처리
					if(beforeSelectedSourceItemData != null)
					{
						if(beforeSelectedSourceItemData.Equals(itemDataByTool) == true)
						{
							SetOk(true);
							return;
						}
					}
					curSelectedMenuSlot.PlantedData.plantedItemIndex = itemDataByTool.itemIndex;
					curSelectedMenuSlot.PlantedData.remainGrowthTurn = ToolData.MaxGrowthTurn[(int)TOOL_TYPE.DRYING_RACK];
					ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);

					curSelectedMenuSlot.SetImg(curSelectedMenuSlot.PlantedData.plantedItemIndex.ToString().ToLower());
					curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)TOOL_TYPE.DRYING_RACK], curSelectedMenuSlot.PlantedData.remainGrowthTurn);

					beforeSelectedSourceItemData = itemDataByTool;
					SetOk(true);
				}
				else
				{
					DefaultComfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["slot_is_full"], false);
				}
				break;
		}
		}
	}



	/// <summary>
	/// Linear search that returns the first list button whose item matches, or null when none does.
	/// </summary>
	private SourceItemBtn FindSourceItemBtn(ITEM_INDEX itemIndex)
	{
		for (int cnt = 0; cnt < tfScrollViewItemList.Count;  cnt++)
		{
			if(tfScrollViewItemList[cnt].GetComponent<SourceItemBtn>().ItemDataByTool.itemIndex.Equals(itemIndex))
			return tfScrollViewItemList[cnt].GetComponent<SourceItemBtn>();
		}
		return null;
		
	}

	/// <summary>
	/// Takes each planted entry's items from the inventory: 2 per entry on a farm, 1 on a trap or
	/// drying rack.
	/// </summary>
	public void Plant()
	{
		ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);

		for(int cnt = 0; cnt < toolData.plantedDataList.Count; cnt++)
		{
			switch(toolData.toolType)
			{
				case TOOL_TYPE.FARM:
					GameManager.instance.SubTractItemWithCalculation(toolData.plantedDataList[cnt].plantedItemIndex.ToString().ToLower(), -farmPlantCnt);
					break;
				case TOOL_TYPE.TRAP:
					GameManager.instance.SubTractItemWithCalculation(toolData.plantedDataList[cnt].plantedItemIndex.ToString().ToLower(), -defaultPlantCnt);
					break;
				case TOOL_TYPE.DRYING_RACK:
					GameManager.instance.SubTractItemWithCalculation(toolData.plantedDataList[cnt].plantedItemIndex.ToString().ToLower(), -defaultPlantCnt);
					break;
			}
		}
	}


	//그냥 나가기 클릭 시 처리
	public void Cancel()
	{
		// With no slot in use there is nothing to undo.
		if(curSelectedMenuSlot == null)
		{
			return;
		}

		ToolData data = ToolsManager.instance.GetToolData(clickedToolBtnIndex);
		// Only filled entries whose slot is not locked are cleared; locked and empty entries stay
		// as they are.
		for(int cnt = 0; cnt < data.plantedDataList.Count; cnt++)
		{
			// 그리기 전이고, 심어진게 없다면.
			if(data.plantedDataList[cnt].plantedItemIndex == ITEM_INDEX.NONE) continue;

			//심어진게 있으면.
			if(data.plantedDataList[cnt].slotLock == false)
			{
				//인덱스 임시저장.
				ITEM_INDEX index = data.plantedDataList[cnt].plantedItemIndex;
				data.plantedDataList[cnt].Reset();

				// Only the farm also clears the slot widget; the trap and drying rack cases leave
				// it as it is.
				switch(data.toolType)
				{
					case TOOL_TYPE.FARM:
						curSelectedMenuSlot.GetComponent<ToolMenuSlot>().Reset();
						break;
					case TOOL_TYPE.DRYING_RACK:
						//Reset.
						//얘는 정적인 TAKE 계열. 여기서 계산하지 않음.
						break;
					case TOOL_TYPE.TRAP:
						//Reset.
						//얘는 정적인 TAKE 계열. 여기서 계산하지 않음.
						break;
				}
			}
		}
		//이전으로 돌리기 - UI
		curSelectedMenuSlot = null;
	}

	/// <summary>
	/// Needs curSelectedMenuSlot set; clears every entry of the tool that shares its slot value,
	/// then tells ToolsManager about the removal.
	/// </summary>
	public void RemoveSlotItem()
	{
		//슬롯 초기화.
		PlantedData plantedData = curSelectedMenuSlot.PlantedData;

		ToolData toolData = ToolsManager.instance.GetToolData(clickedToolBtnIndex);
		for(int cnt = 0; cnt < toolData.plantedDataList.Count; cnt++)
		{
			if(toolData.plantedDataList[cnt].slot == plantedData.slot)
			{
				toolData.plantedDataList[cnt].Reset();
			}
		}
		ToolsManager.instance.RemoveItem(toolData);


		curSelectedMenuSlot.Reset();

		//스크롤뷰 refresh
		objScrollView.SetActive(true);

		// The list is shown again for a new pick, and Ok stays dimmed until one is made.
		SetOk(false);

		//사운드 -----터치 사운드
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.BUSH);
		
		ToolsManager.instance.SaveTools();
	}

	//슬롯에서 제거와 원재료 교체는 동시에 이뤄짐.
	public void RemoveAndChangeSlotItem()
	{
		//슬롯 초기화.
		PlantedData plantedData = curSelectedMenuSlot.PlantedData;
		// Uses the last item picked in ClickedScrollViewSourceItemBtn, which must have run before
		// this.
		ItemDataByTool itemDataByTool = this.selectedSourceItemData;
		

		//seedData 계산. 이미 이 함수로 이동했기 때문에 PlantedData를 따로 받아오지 않음.
		plantedData.remainGrowthTurn = ToolData.MaxGrowthTurn[(int)itemDataByTool.toolType];
		plantedData.plantedItemIndex = itemDataByTool.itemIndex;

		//인벤 계산.
		GameManager.instance.SubTractItemWithCalculation(itemDataByTool.itemIndex.ToString().ToLower(), -itemDataByTool.maxCount);

		// The slot is redrawn with the chosen item and the fill of its tool type.
		curSelectedMenuSlot.SetImg(plantedData.plantedItemIndex.ToString().ToLower());
		curSelectedMenuSlot.SetFill(ToolData.MaxGrowthTurn[(int)itemDataByTool.toolType], plantedData.remainGrowthTurn);

		// Saved at once, since this runs outside Ok().
		ToolsManager.instance.SaveTools();
	}

	//제거 피드백 준 후 이 함수 실행
	public void RemoveTool()
	{
		// The tool's data is removed first, and its button is then turned back into an empty BASE
		// button.
		ToolsManager.instance.RemoveTool(clickedToolBtnIndex);
		// ResetBTNTool.
		GameObject objBtn = ToolMenuPanalManager.instance.GetToolBtn(clickedToolBtnIndex);
		objBtn.GetComponent<ToolBtn>().toolType = TOOL_TYPE.BASE;
		objBtn.GetComponent<ToolBtn>().Setted(false, TOOL_TYPE.BASE);

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SETUP);
		// Same closing order as Ok(), so the tool menu and its colliders come back.
		instance.Out();
		GameManager.instance.RobbyBtnOverlapController(true);
		ToolMenuPanalManager.instance.Out();
		ToolMenuPanalManager.instance.ActiveAllToolBtn();
		ToolMenuPanalManager.instance.SetColliderAll(true);

		ToolsManager.instance.SaveTools();
	}
}
