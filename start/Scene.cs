using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene as Unity would load it: one active object per scene class (singletons and the buttons
/// the player clicks), their serialized fields filled as the scene's inspector would. One generic
/// fill does most of it; the tables below hold only what it can't know.
/// </summary>
public static class Scene {
	static readonly Assembly game = typeof(GameManager).Assembly;
	static readonly Dictionary<Type, Component> singletons = new Dictionary<Type, Component>();
	static readonly HashSet<Type> onPrefabs = new HashSet<Type>();
	static GameObject prefabRoot;

	/// <summary>Awake and Start order: the data loader first, then what other Awakes read; the backpack fills before GameManager.Start counts it, VisiterUI wakes before the schedule hides it.</summary>
	static readonly string[] first = { "XmlDataLoader", "ShareInternalDataManager", "LandController", "LocalData", "ItemPanalManager", "VisiterUI" };

	/// <summary>Array lengths the code's indexing implies: "Class: field length, ...".</summary>
	static readonly Dictionary<string, string> arrays = Table(
		"AudioManager: oneShotClipArr 49, loopClipArr 25",
		"BG_ItemManager: bgItemArr 1",
		"BackgroundMapController: texArr 16",
		"BoomEffectController: standArr 7",
		"CautionArrowManager: tfArr 4",
		"Chest: mrArr 2",
		"ChestsManager: chestArr 3, tfSpotArr 3",
		"CloudManager: rainCloudArr 1",
		"EventConfirmPanalManager: objBtnRoots 2",
		"FightPanalManager: targetBtnArr 3, tfExtraBtnArr 3",
		"GameManager: tfTopUIs 1",
		"GameOverPanalManager: appearArr 7",
		"GoToCaveBtn: lbTextNameArr 1",
		"GoToForestBtn: lbTextNameArr 1",
		"GoToRolandBtn: lbTextNameArr 1",
		"GoToRuinsBtn: lbTextNameArr 1",
		"GoToSwampBtn: lbTextNameArr 1",
		"GoToWastelandBtn: lbTextNameArr 1",
		"GuidePanalManager: lbTextNameArr 1",
		"InGameEventScheduleManager: objEventObjectArr 19",
		"ItemPanalManager: spOutLineArr 1",
		"LandController: objLandArr 2",
		"MapPanalManager: objLockArr 5, lbPiecesArr 5",
		"MaskPanalManager: texMaskArr 1",
		"MeshManager: msLand 2, msWasteland 2, msSwamp 2, msCave 1, msRuins 2, msRoland 1, matLand 2, matWasteland 2, matSwamp 2, matCave 1, matRuins 2, matRoland 1, msWall 2, msFence 2, msCookpot 2, msWorkbench 2, msCampfire 2, msTree 2, msWastelandCactus 2, msWastelandPlant 2, msSwampTree 2, msRuinsObject 10, matWall 2, matFence 2, matCookpot 2, matWorkbench 2, matCampfire 2, matTree 2, matWastelandCactus 2, matWastelandPlant 2, matSwampTree 2, matRuinsObject 10, tfRobbyAndFarmExtraTreeRoot 2",
		"Model: mhHeadArr 3, mhBodyArr 3, mhHairArr 3, mtHeadArr 3, mtBodyArr 3, mtHairArr 3",
		"MonsterManager: objMonsterArr 39, objRaidMonsterArr 4, objBossMonsterArr 6, mhRaidMonsterArr 3, matRaidMonsterArr 3, posRaidMonsterArr 4, lookPosRaidMonsterArr 4, UI_PosRaidMonsterArr 4",
		"ParticleManager: pfParticleArr 14",
		"PostEffectController: textureArr 11, amplifyColorEffect 2, amplifyOcclusion 2",
		"RobbyEventScheduleManager: objNPC_List 4, ioNPC_List 4",
		"RobbyObject: meshArr 2, textureArr 2",
		"SelectionGuidePanalManager: arrows 2",
		"TakeItemManager: tfPathArr 4",
		"Tool: objTierArr 4",
		"ToolMenuPanalManager: objToolMenuBtnArr 4, objToolBtnArr 4",
		"ToolsManager: pfArr 4, objBaseArr 4, tfBaseRootArr 4",
		"WeatherEffect: objSeasonEffectArr 4"
	);

	/// <summary>Components a field's object (each element of an array field; "." the class's own object) carries besides its own type.</summary>
	static readonly Dictionary<string, string> components = Table(
		"ADS_Manager: . UISprite", "AD_Btn: . BoxCollider", "LanguageSettingBtn: . UISprite", "BackpackBtn: . UISprite BoxCollider",
		"CharacterInfoBtn: . BoxCollider", "CharacterInfoShortcutBtn: . BoxCollider", "ConversationNextBtn: . BoxCollider, tcOutImg UISprite",
		"BackgroundColorController: . MeshRenderer", "BackgroundMapController: . MeshRenderer", "NPC: . MeshRenderer",
		"AutoBtn: . UISprite TweenAlpha, tc UISprite, tcByLabel UILabel", "EventLogBtn: . TweenAlpha", "EventLog_BTN_Controller: . TweenAlpha",
		"FarmBtn: . TweenAlpha", "JOMT_BTN_Controller: . TweenAlpha", "OpenMapBtn: . TweenAlpha",
		"GoToForestBtn: . TweenAlpha BoxCollider, spOut TweenColor", "GoToWastelandBtn: . TweenAlpha BoxCollider, spOut TweenColor",
		"GoToSwampBtn: . TweenAlpha BoxCollider, spOut TweenColor", "GoToCaveBtn: . TweenAlpha BoxCollider, spOut TweenColor",
		"GoToRuinsBtn: . TweenAlpha BoxCollider, spOut TweenColor", "GoToRolandBtn: . TweenAlpha BoxCollider, spOut TweenColor",
		"EquipmentRepairPanalManager: . UIPanel, tfGrid UIGrid", "EquipmentUpgradePanalManager: . UIPanel, tfGrid UIGrid",
		"EventConfirmPanalManager: . UIPanel, objGiveOrRepairBtn UISprite BoxCollider, tfNPC_GiveItemViewGrid UIGrid",
		"ItemPanalManager: . UIPanel, tfStoredItemGrid UIGrid, tfBluePrintGrid UIGrid",
		"CampfireBtn: tfLabel UILabel, tfNameLabel UILabel", "CautionArrowManager: tfArrow TweenAlpha",
		"DemagedEffect: spEffect TweenAlpha", "MentalEffect: spEffect TweenAlpha", "FarmAlarmUI: spAlarm TweenAlpha",
		"HpBarUI: spDmged TweenAlpha", "HungerBarUI: spDmged TweenAlpha", "MentalBarUI: spDmged TweenAlpha",
		"CharacterPanalManager: tfCharacterGrid UIGrid, objCharacterPanal UIPanel", "CookingPanalManager: tfCombinedItemGrid UIGrid",
		"WorkBenchPanalManager: tfCombinedItemGrid UIGrid", "EventLogPanalManager: tfPanalGrid UIGrid", "TradePanalManager: tfTradeItemGrid UIGrid",
		"JOMT_PanalManager: tfJOMT_ItemGrid UIGrid, objJOMT_Btn UISprite BoxCollider, objJOMT_TurnLabel UILabel",
		"FightPanalManager: objTargetPanal TweenAlpha", "Message: objTargetPanal TweenAlpha, objLabel UILabel",
		"DeadToRobbyPanalManager: objPanal UIPanel", "MaskPanalManager: objMaskPanal UIPanel",
		"InGameEventScheduleManager: objEventBtn InGameEventBtn TweenAlpha, objEventObjectArr ItemObject",
		"GuidePanalManager: objLinkEnd GuideItem", "MapPanalManager: objLockArr LockBtn BoxCollider", "LightManager: objFire Light, objSun Light", "MeshManager: objCampfire MeshFilter",
		"Model: objHead MeshFilter MeshRenderer, objBody MeshFilter MeshRenderer, objHair MeshFilter MeshRenderer",
		"GameOverPanalManager: appearArr UILabel", "MonsterManager: objMonsterArr Monster, objBossMonsterArr Monster, objRaidMonsterArr Monster",
		"LandController: objLandArr MeshFilter MeshRenderer", "RobbyManager: objCookPotRoot ItemObject, objWorkBenchRoot ItemObject",
		"SelectionGuidePanalManager: arrows TweenPosition, guide UISprite BoxCollider, left UISprite, right UISprite, top UISprite, bottom UISprite, topL UISprite, topR UISprite, bottomL UISprite, bottomR UISprite",
		"ToolMenuPanalManager: objToolBtnArr ToolBtn UISprite BoxCollider, objToolMenuBtnArr ToolMenuBtn BoxCollider", "ToolMenuPopPanalManager: tfSingleSlot ToolMenuSlot"
	);

	/// <summary>Fields that hold a button of another name (the fight panel's own home and escape buttons): the object carries it and is named after it.</summary>
	static readonly Dictionary<string, string> held = Table("FightPanalManager: objHomeBtn HomeBtnByInBattle, objEscapeBtn EscapeBtn");

	/// <summary>Children the code walks under a field's object: "count components / components of child(0) / ...", or "names: a b c".</summary>
	static readonly Dictionary<string, string> children = Table(
		"AttributesPanalManager: tfAttrubuteRoot 8 AttributeInfoItem", "CampfirePanalManager: tfSourceItemRoot 4 CampfireSourceItemBtn",
		"Character: objHeadRoot 8 MeshRenderer, objBodyRoot 7 MeshRenderer, objHandRoot 20 MeshRenderer",
		"CharacterInfoPanalManager: tfBuffInfo 18 InfoBuff, tfInfo 6 CharacterStateInfoBtn", "BG_Item: . 8", "TakeItemManager: . 5 TakeItem, tfPathArr 3",
		"CookpotController: . 4 RobbyObject MeshFilter MeshRenderer", "WorkbenchController: . 5 RobbyObject MeshFilter MeshRenderer",
		"EquipmentRepairPanalManager: tfGrid 6 SourceItemBtn", "EquipmentUpgradePanalManager: tfGrid 6 SourceItemBtn, tfInfoRoot 6 UpgradeInfoItem",
		"EventConfirmPanalManager: tfNPC_GiveItemViewGrid 6 SourceItemBtn", "ItemPanalManager: tfBluePrintGrid 6 SourceItemBtn, tfInfoItemsRoot 9 InfoItem",
		"ToolMenuPopPanalManager: grid 6 SourceItemBtn", "JOMT_PanalManager: tfInfoItemsRoot 9 InfoItem",
		"GuidePanalManager: tfGuideRoot 4 GuideItem, tfLinkRoot 4 GuideItem", "ItemBtnManager: tfBtnRoot 3 UISprite InGameItemBtn / / UISprite",
		"MonsterManager: objRaidMonsterArr 1 / MeshFilter MeshRenderer", "Model: objClothes 2",
		"ItemDummyCharacter: objCharacterRoot names: daisy jack alice", "ChestsManager: tfFieldItemRoot names: log log_swamp log_winter"
	);

	/// <summary>Components a prefab template carries (the code looks them up on its copies); after "child:" they go on a child.</summary>
	static readonly Dictionary<string, string> prefabs = Table(
		"BoomEffectController: pfCube CubeParticle MeshRenderer Rigidbody", "CharacterBuffUI: pfBuffIcon UISprite child: UILabel",
		"CharacterPanalManager: pfCharacterBtn CharacterBtn", "CookingPanalManager: pfCombinedItemBtn CombinedItemBtn",
		"WorkBenchPanalManager: pfCombinedItemBtn CombinedItemBtn UIDragScrollView", "DoTManager: pfScoreLabel ScoreEffectForce UILabel TweenAlpha Rigidbody",
		"ScoreEffectManager: pfScoreLabel ScoreEffectForce UILabel TweenAlpha Rigidbody", "EventLogPanalManager: pfEventLogItemBtn EventLogItemBtn",
		"ItemPanalManager: pfStoredItemBtn StoredItemBtn, pfSourceItemBtn SourceItemBtn", "JOMT_PanalManager: pfJOMT_ItemBtn JOMT_ItemBtn",
		"TradePanalManager: pfTradeItemBtn TradeItemBtn", "ToolsManager: pfArr Tool"
	);

	/// <summary>Enum fields of counted children that the scene sets to the child's index (its row).</summary>
	static readonly string[] enumByIndex = { "AttributeInfoItem.infoDisplayState", "CharacterStateInfoBtn.state" };

	/// <summary>Public fields the code sets while it runs: the scene leaves them empty.</summary>
	static readonly string[] leftEmpty = { "WorkBenchPanalManager.introTmpBtn", "CharacterPanalManager.objCurrentSelectedCharacterBtn",
		"EquipmentRepairPanalManager.objStoredItemBtn", "EquipmentUpgradePanalManager.objStoredItemBtn", "ItemEquipPanalManager.objStoredItemBtn",
		"MonsterManager.objCurrentMonster", "BattleManager.monster" };

	/// <summary>Fields whose objects start hidden until the code shows them.</summary>
	static readonly string[] startHidden = { "CombinedItemBtn.objLock", "InGameEventScheduleManager.objEventBtn", "BlockingClickPanal.objTargetPanal" };

	/// <summary>Classes the code adds to its own objects while it runs: the scene holds none.</summary>
	static readonly string[] addedByCode = { "ActionEventCallbackBtn" };

	/// <summary>Classes that walk every child of their own object: their fields' objects sit beside them.</summary>
	static readonly string[] fieldsBeside = { "MeshManager", "TakeItemManager" };

	/// <summary>Panels whose Awake reads active widgets, or whose buttons the code calls before the panel first opens: their
	/// objTargetPanal starts active at alpha 0.</summary>
	static readonly string[] startActive = { "EquipmentUpgradePanalManager", "MapPanalManager" };

	/// <summary>Objects that sit under another, so that they show and take clicks only with it: "Parent: children". The parent is a
	/// panel class (its objTargetPanal) or Class.field; a child the scene object of a class, or Class.field.</summary>
	static readonly string[] under = {
		"AttributesPanalManager: AttributePanalOkBtn AttributePanalResetBtn AttributesOutBtn", "BackpackPanalManager: BackpackOutBtn",
		"CharacterInfoPanalManager: CharacterOutBtn", "CookingPanalManager: CookpotOutBtn", "EquipmentRepairPanalManager: RepairBtn RepairOutBtn",
		"EventLogPanalManager: EventLogOutBtn", "EventLogPopupPanalManager: EventLogPopupOutBtn", "GameOverPanalManager: GameOverToMenuBtn",
		"JOMT_PanalManager: JOMT_OutBtn", "LanguagePanalManager: LanguageOutBtn", "PurchasePanalManager: PurchaseOutBtn", "SettingPanalManager: SettingOutBtn",
		"ToolMenuPanalManager: ToolMenuOutBtn", "ToolMenuPopPanalManager: ToolMeunPopOutBtn", "WorkBenchPanalManager: WorkbenchOutBtn",
		"MapPanalManager: GoToForestBtn GoToWastelandBtn GoToSwampBtn GoToCaveBtn GoToRuinsBtn GoToRolandBtn MapOutBtn",
		// The camp buttons that leave with OpenMapBtn (RobbyToInGame), and the shop and journal buttons inside their faders.
		"GameManager.objRobbyBtnRoot: OpenMapBtn SleepBtn RobbyToMenuBtn JOMT_BTN_Controller EventLog_BTN_Controller FarmBtn",
		"JOMT_BTN_Controller.objRoot: JOMT_Btn", "EventLog_BTN_Controller.objRoot: EventLogBtn", "RaidUI.objRoot: RaidUI.spGauge RaidUI.lbCount",
	};

	/// <summary>Panel methods that buttons wired in the scene call: each object of exactly that class gets a button named Class.Method.</summary>
	static readonly string[] wiredButtons = {
		"YesOrNoConfirmPanalManager: Ok Cancel",
		"DefaultComfirmPanalManager: Ok",
		"TutorialConfirmPanalManager: Ok",
		"CautionPanalManager: Out",
		"ExitConfirmPanalManager: Ok Cancel",
		"LanguageChangeConfirmPanalManager: Ok Cancel",
		"DiamondConfirmPanal: Ok Cancel",
		"FightConfirmPanalManager: Ok Cancel",
		"EventConfirmPanalManager: Ok Cancel",
		"ItemConfirmPanalManager: Delete Cancel",
		"LivingThingsPanalManager: Kill Delete Cancel",
		"JOMT_ItemConfirmPanalManager: Buy Cancel",
		"JOMT_ItemReconfirmPanal: Buy Cancel",
		"TradeItemConfirmPanalManager: Trade Cancel",
		"EquipmentUpgradePanalManager: Upgrade Out",
		"ToolMenuPopPanalManager: Ok",
		"AttributeInfoItem: ClickPlus ClickMinus",
		"ResetConfirmPanalManager: Ok Cancel",
		"ItemEatPanalManager: Use Delete Cancel",
		"ItemEquipPanalManager: Equip Delete Cancel Upgrade Repair",
		"ItemMaterialPanalManager: Delete Cancel",
		"MixedItemConfirmPanalManager: Make Cancel",
		"ConversationPanalManager: Skip",
		"PurchasePanalManager: Buy",
		"SettingPanalManager: ToggleSound ToggleAO ToggleMotionBlur ToggleColorGrading",
	};

	public static void Build() {
		prefabRoot = new GameObject("Prefabs");
		prefabRoot.SetActive(false);
		List<Type> types = game.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !t.IsGenericType && !addedByCode.Contains(t.Name)).ToList();
		List<Type> scene = types.Where(IsSingleton).OrderBy(t => Array.IndexOf(first, t.Name) is int i && i >= 0 ? i : first.Length).ThenBy(t => t.Name).ToList();
		foreach (Type t in scene)
			singletons[t] = new GameObject(t.Name).AddComponent(t);
		foreach (Type t in scene)
			Fill(singletons[t], 0);
		BuildLand((MeshManager)singletons[typeof(MeshManager)]);
		// The language panel's flag buttons, one per language the game has texts for.
		foreach (SystemLanguage language in new[] { SystemLanguage.English, SystemLanguage.Korean })
			Child("LanguageSelectBtn" + language, Container(singletons[typeof(LanguagePanalManager)])).AddComponent<LanguageSelectBtn>().type = language;
		// Each camp panel's help button ("?"), opening the card of its state.
		foreach (string help in new[] { "CHARACTER CharacterInfoPanalManager", "BACKPACK ItemPanalManager", "WORKBENCH WorkBenchPanalManager", "COOKINGPOT CookingPanalManager",
				"CAMPFIRE CampfirePanalManager", "UPGRADE EquipmentUpgradePanalManager", "JOMT JOMT_PanalManager", "TRADE TradePanalManager" }) {
			string[] parts = help.Split(' ');
			Child("TutorialBtn", Container(singletons[game.GetType(parts[1])])).AddComponent<TutorialBtn>().state = Enum.Parse<TUTORIAL_STATE>(parts[0]);
		}
		// The buttons the player clicks that no panel or prefab holds get an object of their own.
		foreach (Type t in types.Where(t => !singletons.ContainsKey(t) && !onPrefabs.Contains(t) && IsButton(t)))
			if (AllOf(t).Count() == 0)
				Fill(new GameObject(t.Name).AddComponent(t), 0);
		foreach (string line in wiredButtons) {
			string[] parts = line.Split(':');
			foreach (MonoBehaviour owner in AllOf(game.GetType(parts[0])).Where(m => m.GetType().Name == parts[0]).ToList())
				foreach (string method in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
					Wire(owner, method);
		}
		Wire((MonoBehaviour)singletons[typeof(SettingPanalManager)], "In", "SettingBtn", null);
		foreach (string line in under) {
			string[] parts = line.Split(':');
			Transform parent = parts[0].Contains('.') ? SceneObject(parts[0]).transform : Container(SceneComponent(parts[0]));
			foreach (string child in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
				SceneObject(child).transform.SetParent(parent, false);
		}
		// Each attribute row's plus button, which the panel hides at 0 points.
		AttributesPanalManager attributes = (AttributesPanalManager)singletons[typeof(AttributesPanalManager)];
		attributes.objUpAndDownBtnArr = Enumerable.Range(0, attributes.tfAttrubuteRoot.childCount)
			.Select(i => attributes.tfAttrubuteRoot.GetChild(i).Find("AttributeInfoItem.ClickPlus").gameObject).ToArray();
		CommandRunner.clickBlocker = ((BlockingClickPanal)singletons[typeof(BlockingClickPanal)]).objTargetPanal;
		// The tool buttons stand over the farm (shown there), outside the tool menu; the menu's colliders are its buttons', the popup's Ok its wired Ok.
		ToolMenuPanalManager tools = (ToolMenuPanalManager)singletons[typeof(ToolMenuPanalManager)];
		foreach (GameObject btn in tools.objToolBtnArr) {
			btn.transform.SetParent(tools.transform, false);
			btn.SetActive(false);
		}
		tools.collArr = tools.objToolMenuBtnArr.Select(b => b.GetComponent<BoxCollider>()).ToArray();
		ToolMenuPopPanalManager pop = (ToolMenuPopPanalManager)singletons[typeof(ToolMenuPopPanalManager)];
		pop.collOk = pop.objTargetPanal.transform.Find("ToolMenuPopPanalManager.Ok").GetComponent<BoxCollider>();
		// The give button is the panel's own objGiveOrRepairBtn, whose collider it turns off when items are short.
		EventConfirmPanalManager eventPanal = (EventConfirmPanalManager)singletons[typeof(EventConfirmPanalManager)];
		eventPanal.objGiveOrRepairBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(eventPanal, "GiveOrRepair"));
		Wire((MonoBehaviour)singletons[typeof(DiamondConfirmPanal)], "In", "DiamondBtn", singletons[typeof(GemManager)].transform);
		ConversationPanalManager talk = (ConversationPanalManager)singletons[typeof(ConversationPanalManager)];
		talk.conversationNextBtn.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(talk, "Next"));
		// The review prompt's "don't show again" check box with its line: each click flips it and hands its value on.
		YesOrNoConfirmPanalManager yesOrNo = (YesOrNoConfirmPanalManager)singletons[typeof(YesOrNoConfirmPanalManager)];
		bool check = false;
		yesOrNo.objToggle.AddComponent<BoxCollider>();
		yesOrNo.objToggle.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => yesOrNo.Toggle(check = !check)));
		yesOrNo.lbSubText.transform.SetParent(yesOrNo.objToggle.transform, false);
		yesOrNo.objToggle.SetActive(false);
		// The barter panel's close button: the panel out with the backpack and its item boxes, the camp buttons back on.
		TradePanalManager trade = (TradePanalManager)singletons[typeof(TradePanalManager)];
		UIButton tradeOut = Wire(trade, "Out", "TradePanalManager.Out", trade.objTargetPanal.transform);
		tradeOut.onClick.Add(new EventDelegate(() => GameManager.instance.RobbyBtnOverlapController(true)));
		foreach (Type panal in new[] { typeof(ItemPanalManager), typeof(ItemEatPanalManager), typeof(ItemEquipPanalManager), typeof(ItemMaterialPanalManager),
				typeof(ItemConfirmPanalManager), typeof(LivingThingsPanalManager), typeof(TradeItemConfirmPanalManager) })
			tradeOut.onClick.Add(new EventDelegate((MonoBehaviour)singletons[panal], "Out"));
		// The shop's "turn n" label sits on the shop button, on screen while the shop is closed.
		((JOMT_PanalManager)singletons[typeof(JOMT_PanalManager)]).objJOMT_TurnLabel.transform.SetParent(singletons[typeof(JOMT_Btn)].transform, false);
	}

	/// <summary>MeshManager's land sets: each holds wall, tree, cactus or plant, swamp tree, stalactites, ruins, spare and fence.</summary>
	static void BuildLand(MeshManager meshManager) {
		string[] parts = { "wall", "tree", "cactus", "swamp_tree", "stalactite", "ruins", "spare", "fence" };
		for (int i = 0; i < 2; i++) {
			Transform set = Child("land" + i, meshManager.transform).transform;
			foreach (string part in parts) {
				GameObject go = Child(i == 1 && part == "cactus" ? "plant" : part, set);
				go.AddComponent<MeshFilter>();
				go.AddComponent<MeshRenderer>();
			}
			Child("stalactite0", set.GetChild(4));
			AddComponents(Child("land_ruins_wall", set.GetChild(5)), "MeshFilter MeshRenderer");
		}
	}

	static Dictionary<string, string> Table(params string[] lines) {
		var table = new Dictionary<string, string>();
		foreach (string line in lines) {
			string[] parts = line.Split(':', 2);
			foreach (string entry in parts[1].Split(',')) {
				string[] words = entry.Trim().Split(' ', 2);
				table[parts[0] + "." + words[0].TrimStart('.')] = words.Length > 1 ? words[1] : "";
			}
		}
		return table;
	}

	/// <summary>The scene object of a class (a singleton or a button of its own).</summary>
	static Component SceneComponent(string name) {
		return AllOf(game.GetType(name)).First();
	}

	/// <summary>The object of "Class" or of the field "Class.field".</summary>
	static GameObject SceneObject(string name) {
		string[] parts = name.Split('.');
		Component c = SceneComponent(parts[0]);
		if (parts.Length == 1)
			return c.gameObject;
		object value = c.GetType().GetField(parts[1]).GetValue(c);
		return value as GameObject ?? ((Component)value).gameObject;
	}

	static bool IsSingleton(Type t) {
		return t.GetField("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy) != null;
	}

	static bool IsButton(Type t) {
		return t.IsSubclassOf(typeof(DefaultBtn)) || t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(m => m.Name == "OnClick" || m.Name == "OnPress");
	}

	/// <summary>Every component of that type in the scene, active or not (templates left out).</summary>
	static IEnumerable<MonoBehaviour> AllOf(Type t) {
		foreach (Component c in singletons.Values.ToList())
			foreach (MonoBehaviour m in c.GetComponentsInChildren<MonoBehaviour>(true).Where(t.IsInstanceOfType))
				yield return m;
		foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(tf => tf.parent == null).Select(tf => tf.gameObject))
			if (root.GetComponent(t) is MonoBehaviour m && !singletons.ContainsKey(root.GetComponents<MonoBehaviour>()[0].GetType()))
				yield return m;
	}

	static void Wire(MonoBehaviour owner, string method) {
		Wire(owner, method, owner.GetType().Name + "." + method, Container(owner));
	}

	static UIButton Wire(MonoBehaviour owner, string method, string name, Transform parent) {
		GameObject btn = Child(name, parent);
		btn.AddComponent<BoxCollider>();
		UIButton button = btn.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(owner, method));
		return button;
	}

	/// <summary>Where a component's widgets go: a panel's under its objTargetPanal.</summary>
	static Transform Container(Component c) {
		string name = c.GetType().Name;
		if (fieldsBeside.Contains(name))
			return (c.transform.parent ?? Child(name + "Fields", null).transform);
		if (c is DefaultPanal panal) {
			if (panal.objTargetPanal == null) {
				panal.objTargetPanal = Child("objTargetPanal", c.transform);
				UIPanel ui = panal.objTargetPanal.AddComponent<UIPanel>();
				ui.alpha = 0f;
				panal.objTargetPanal.SetActive(startActive.Contains(name));
			}
			return panal.objTargetPanal.transform;
		}
		return c.transform;
	}

	static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	static void AddComponents(GameObject go, string names) {
		foreach (string name in (names ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			Type t = TypeOf(name);
			if (go.GetComponent(t) == null)
				go.AddComponent(t);
		}
	}

	static Type TypeOf(string name) {
		return game.GetType(name) ?? typeof(Component).Assembly.GetType("UnityEngine." + name) ?? typeof(Component).Assembly.GetType(name);
	}

	/// <summary>Fills the serialized fields of c as the scene's inspector would.</summary>
	static void Fill(Component c, int depth) {
		string self = c.GetType().Name + ".";
		AddComponents(c.gameObject, components.GetValueOrDefault(self));
		if (children.TryGetValue(self, out string own))
			MakeChildren(c.transform, own, c.GetType().Name);
		Transform parent = Container(c);
		for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsInitOnly)
					continue;
				string key = c.GetType().Name + "." + f.Name;
				if (leftEmpty.Contains(key))
					continue;
				if (f.FieldType.IsArray) {
					Type e = f.FieldType.GetElementType();
					if (!IsSceneType(e) || !arrays.TryGetValue(key, out string n))
						continue;
					Array arr = Array.CreateInstance(e, int.Parse(n));
					for (int i = 0; i < arr.Length; i++)
						arr.SetValue(Make(e, f.Name + i, key, parent, depth), i);
					f.SetValue(c, arr);
				} else if (IsSceneType(f.FieldType) && f.GetValue(c) as UnityEngine.Object == null) {
					string button = held.GetValueOrDefault(key);
					f.SetValue(c, (button == null ? Own(c, f.FieldType, f.Name) : null) ?? Make(f.FieldType, button ?? f.Name, key, parent, depth));
					if (startHidden.Contains(key))
						((GameObject)f.GetValue(c)).SetActive(false);
				}
			}
		}
	}

	/// <summary>A field the scene points at its own object: a tweener or collider it carries, or objX for the scene object of class X.</summary>
	static object Own(Component c, Type type, string name) {
		if ((typeof(UITweener).IsAssignableFrom(type) || typeof(Collider).IsAssignableFrom(type)) && c.GetComponent(type) != null)
			return c.GetComponent(type);
		if (type == typeof(GameObject) && name.StartsWith("obj") && singletons.Keys.FirstOrDefault(t => t.Name == name.Substring(3)) is Type owner) {
			AddComponents(singletons[owner].gameObject, components.GetValueOrDefault(c.GetType().Name + "." + name));
			return singletons[owner].gameObject;
		}
		return null;
	}

	static bool IsSceneType(Type t) {
		return typeof(UnityEngine.Object).IsAssignableFrom(t) && t != typeof(UnityEngine.Object);
	}

	/// <summary>One field's value: a singleton it names, a prefab template, a child object, or a blank asset.</summary>
	static object Make(Type type, string name, string key, Transform parent, int depth) {
		if (singletons.TryGetValue(type, out Component single))
			return single;
		if (type == typeof(GameObject) && name.StartsWith("pf"))
			return Template(name, key);
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) {
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
		GameObject go;
		if (components.GetValueOrDefault(key, "").Contains("UIGrid")) {
			// A scroll list: holder / scroll view / grid, as the panels toggle the grid's parents.
			Transform view = Child("ScrollView", Child(name + "Holder", parent).transform).transform;
			view.gameObject.AddComponent<UIPanel>();
			go = Child(name, view);
		} else {
			go = Child(name, parent);
		}
		if (children.TryGetValue(key, out string spec))
			MakeChildren(go.transform, spec, name);
		AddComponents(go, components.GetValueOrDefault(key) + " " + held.GetValueOrDefault(key));
		Component comp = null;
		if (type != typeof(GameObject) && type != typeof(Transform)) {
			Type concrete = type.IsAbstract ? typeof(Component).Assembly.GetTypes().First(s => s.IsSubclassOf(type) && !s.IsAbstract) : type;
			comp = go.GetComponent(concrete) ?? go.AddComponent(concrete);
			// Tweeners wait in the scene until the code plays them.
			if (comp is UITweener tweener)
				tweener.enabled = false;
		}
		foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
			if (m.GetType().Assembly == game && depth < 4)
				Fill(m, depth + 1);
		if (type == typeof(GameObject))
			return go;
		return type == typeof(Transform) ? go.transform : comp;
	}

	/// <summary>Children from a spec: "count components / child(0)'s components / ..." or "names: a b c".</summary>
	static void MakeChildren(Transform parent, string spec, string name) {
		if (spec.StartsWith("names:")) {
			foreach (string childName in spec.Substring(6).Split(' ', StringSplitOptions.RemoveEmptyEntries))
				Child(childName, parent);
			return;
		}
		string[] levels = spec.Split('/');
		string[] first = levels[0].Trim().Split(' ', 2);
		for (int i = 0; i < int.Parse(first[0]); i++) {
			GameObject go = Child(name + "_" + i, parent);
			GameObject level = go;
			for (int l = 1; l < levels.Length; l++) {
				level = Child(name + "_" + i + "_" + l, level.transform);
				AddComponents(level, levels[l]);
			}
			AddComponents(go, first.Length > 1 ? first[1] : "");
			foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
				if (m.GetType().Assembly == game) {
					foreach (FieldInfo f in m.GetType().GetFields().Where(f => enumByIndex.Contains(m.GetType().Name + "." + f.Name)))
						f.SetValue(m, Enum.ToObject(f.FieldType, i));
					Fill(m, 1);
				}
		}
	}

	/// <summary>A prefab: a template under an inactive root, carrying what its copies need.</summary>
	static GameObject Template(string name, string key) {
		GameObject go = Child(name, prefabRoot.transform);
		GameObject target = go;
		foreach (string part in prefabs.GetValueOrDefault(key, "").Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (part == "child:") {
				target = Child(name + "Child", target.transform);
				continue;
			}
			Type t = TypeOf(part);
			Component comp = target.AddComponent(t);
			onPrefabs.Add(t);
			if (t.Assembly == game)
				Fill(comp, 1);
		}
		return go;
	}
}
