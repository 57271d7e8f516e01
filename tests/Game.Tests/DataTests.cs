/*
 * Loads the shipped data through the game's own loader and checks that every key and entry the
 * game looks up is present. The test sets GAME_DATA_DIR, adds XmlDataLoader, begins the scene,
 * then adds LocalData and reads its language pack and data lists. The Korean pack must have the
 * same key sets.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The real data files, loaded through XmlDataLoader, hold every entry the code looks up.</summary>
public class DataTests {
	[Fact]
	public void DataFilesHoldWhatTheCodeLooksUp() {
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", new GameRun().dir);
		// The loader is added before BeginScene and LocalData after it, in that order.
		new GameObject("XmlDataLoader").AddComponent<XmlDataLoader>();
		EngineLoop.BeginScene();
		LocalData local = new GameObject("LocalData").AddComponent<LocalData>();
		LanguagePack pack = LocalData.languagePack;

		foreach (string npc in new[] { "LION_FOREST", "SCARECROW_WASTE_LAND", "GOBLIN_SWAMP", "EXPLORER_CAVE" })
			for (int i = 0; i < 2; i++)
				Assert.Contains("GIVE_NPC_" + npc + "_" + i, pack.confirmPanalDic.Keys);
		foreach (ITEM_INDEX item in Enum.GetValues(typeof(ITEM_INDEX))) {
			string name = item.ToString().ToLower();
			// Only EQUIPMENT and FOOD items need a data entry; the item name is passed as the
			// assert message.
			if (local.GetItemCatagoryToIndex(item) == ITEM_DATA_CATEGORY.EQUIPMENT)
				Assert.True(LocalData.equipmentDataList.Any(e => e.name == name), name);
			if (local.GetItemCatagoryToIndex(item) == ITEM_DATA_CATEGORY.FOOD)
				Assert.True(LocalData.foodDataList.Any(f => f.name == name), name);
		}
		Assert.Equal(3, LocalData.myCharacterDataList.Count);
		Assert.Equal(30, LocalData.monsterDataList.Count);

		LanguagePack korean = new LanguagePack();
		korean.LoadXml(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Language/Korean.xml")));
		// Both key lists are sorted first, so only the key sets are compared, not the order in the
		// files.
		Assert.Equal(pack.commonDic.Keys.OrderBy(k => k), korean.commonDic.Keys.OrderBy(k => k));
		Assert.Equal(pack.confirmPanalDic.Keys.OrderBy(k => k), korean.confirmPanalDic.Keys.OrderBy(k => k));
		Assert.Equal(pack.itemDic.Keys.OrderBy(k => k), korean.itemDic.Keys.OrderBy(k => k));
		Assert.Equal(pack.messagesDic.Keys.OrderBy(k => k), korean.messagesDic.Keys.OrderBy(k => k));
	}
}
