/*
 * Plays scripted sessions through GameRun to check the camp screens: character info with buffs,
 * attribute points and their save, the event journal, NPC visits and barter, and the gem shop.
 * NewRun sets able_tutorial and the given integer prefs before any play. Shows cuts the returned
 * text into the blocks printed by each show command, so assertions can target one moment of the
 * run. Some tests play a new game first and then write save files or prefs. A second Play then
 * loads that state.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Character info, attribute points, the journal, NPC visits and barter, the gem shop.</summary>
public class CampInfoTests {
	/// <summary>
	/// Row is a click prefix for one attribute row; tests append the row index and a button name.
	/// Row.Substring(6) drops the leading "click " so it matches the path echoed in refusal
	/// messages.
	/// </summary>
	const string Start = "wait 3", NewGame = "click NewGameBtn", Row = "click AttributesPanalManager/objTargetPanal/tfAttrubuteRoot/tfAttrubuteRoot_";

	static GameRun NewRun(params (string key, int value)[] prefs) {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		foreach (var (key, value) in prefs)
			game.SetPref(key, value);
		return game;
	}

	/// <summary>What each `show` printed, in order.</summary>
	static string[] Shows(string screen) {
		// Splitting on "> show\n" and skipping the first piece leaves one piece per show. Each
		// piece is cut at the next echoed command ("\n> "). For example, "…> show\nA\n> click X\n>
		// show\nB" gives ["A", "B"]; a final show keeps the whole tail.
		return screen.Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	[Fact]
	public void CharacterInfoShowsStatsWithBuffsAndTheTappedTexts() {
		GameRun game = NewRun();
		// The first Play creates the save, so the buff file written next is loaded by the Continue
		// run.
		game.Play(Start, NewGame, "wait 3");
		File.WriteAllText(Path.Combine(game.dir, "buff.xml"),
			"<buffs><buff kind=\"BUFF_DMG_UP\" count=\"3\" /><buff kind=\"BUFF_DF_DOWN\" count=\"2\" /></buffs>");
		string screen = game.Play(Start, "click ContinueBtn", "wait 3", "click CharacterInfoBtn", "wait 1", "show",
			"click CharacterInfoPanalManager/objTargetPanal/tfInfo/tfInfo_1", "show",
			"click CharacterInfoPanalManager/objTargetPanal/tfBuffInfo/tfBuffInfo_0", "show", "click CharacterOutBtn", "wait 1", "show");
		// shows[0] is the opened panel, shows[1] follows the tap on info row 1, shows[2] the tap
		// on buff icon 0, and shows[3] the close.
		string[] shows = Shows(screen);
		string opened = shows[0];
		// Damage +20 % of 4-7; defence 1 - 2 floors at 0; the buff icons carry their turns.
		Assert.Contains("objTargetPanal/lbDmg = 4.8 - 8.4", opened);
		Assert.Contains("objTargetPanal/lbDf = 0.0", opened);
		// Buff icon 0 carries the attack-up buff's 3 turns, in the order the buffs were written.
		Assert.Contains("tfBuffInfo_0/lbCount = 3", opened);
		Assert.Contains("tfBuffInfo_1/lbCount = 2", opened);
		Assert.Contains("lbInfo = Defense: lowers the damage you take.", shows[1]);
		Assert.Contains("lbInfo = Attack up: your attacks deal more damage.", shows[2]);
		// After CharacterOutBtn the panel must be gone from the final show.
		Assert.DoesNotContain("CharacterInfoPanalManager/objTargetPanal", shows[3]);
	}

	[Fact]
	public void CharacterInfoIsBlockedDuringBattle() {
		// The route reaches a forest battle, then tries both the shortcut and the main info button
		// during it.
		string screen = NewRun().Play(Start, NewGame, "wait 3", "click OpenMapBtn", "wait 1", "click GoToForestBtn", "click GoToForestBtn", "wait 8",
			"click NextBtn", "wait 8", "click CharacterInfoShortcutBtn", "click CharacterInfoBtn", "wait 1", "show");
		Assert.Contains("FightPanalManager/objTargetPanal/lbTargetName", screen);
		// Split("panels:").Last() keeps only the panel list of the final show, so panels shown
		// earlier in the run don't count.
		Assert.DoesNotContain("CharacterInfoPanalManager/objTargetPanal", screen.Split("panels:").Last());
	}

	[Fact]
	public void AttributePointsFollowTheLevelAndSaveOnlyOnOk() {
		// 1400 exp passes the first 20 steps (2, 3, 5, 8 ... 192: 1370): level 21, 21 points.
		GameRun game = NewRun(("ALICE_EXP", 1400));
		// Row 3 gets 20 points and refuses the 21st. The minus on row 0 at zero does nothing, and
		// the plus on row 0 spends the last point. The plus on row 7 is refused, and the show
		// records that. The minus on row 0 returns the point, which row 7 takes, and OK saves DMG
		// 20, EVADE 1, HP 0.
		string screen = game.Play(new[] { Start, NewGame, "wait 3", "click AttributesBtn", "wait 1" }
			.Concat(Enumerable.Repeat(Row + "3/AttributeInfoItem.ClickPlus", 21))
			.Concat(new[] { Row + "0/AttributeInfoItem.ClickMinus", Row + "0/AttributeInfoItem.ClickPlus", Row + "7/AttributeInfoItem.ClickPlus",
				"show", Row + "0/AttributeInfoItem.ClickMinus", Row + "7/AttributeInfoItem.ClickPlus", "click AttributePanalOkBtn", "wait 1" }).ToArray());
		Assert.Contains("lbCharacterLv = lv 21", screen);
		// 1400 − 1370 leaves 30 exp toward the 21st step of 212.
		Assert.Contains("lbCharacterExp = 30/212", screen);
		// Damage is 4 − 7 at base, so 20 points add 4.0 to each end.
		Assert.Contains("tfAttrubuteRoot_3/lbAttributeValue = 8.0 - 11.0", screen);
		Assert.Contains("lbCharacterAttributePoint = 0", screen);
		// DMG stops at 20, minus at 0 does nothing, and with no point left the plus buttons are gone (EVADE's too),
		// until a minus gives the point back to spend on EVADE.
		Assert.Contains("nothing to click: " + Row.Substring(6) + "7/AttributeInfoItem.ClickPlus", screen);
		Assert.Contains("name=\"alice\" HP=\"0\" HUNGER=\"0\" MENTAL=\"0\" DMG=\"20\" DF=\"0\" CRIT=\"0\" LUCK=\"0\" EVADE=\"1\" TOTAL_POINT=\"21\" UNUSED_POINT=\"0\" USED_POINT=\"21\"",
			game.SaveFile("attribute.xml"));

		// No OK is clicked in this run: the file must hold the reset state and not the later plus
		// on row 0.
		screen = game.Play(Start, "click AttributesBtn", "wait 1", "show", "click AttributePanalResetBtn", "show",
			Row + "0/AttributeInfoItem.ClickPlus", "click AttributesOutBtn", "wait 1");
		// The row still shows the 20 points that OK saved in the first run.
		Assert.Contains("tfAttrubuteRoot_3/lbPointValue = 20", screen);
		// Shows(screen)[1] is printed right after the reset, with all 21 points back.
		Assert.Contains("lbCharacterAttributePoint = 21", Shows(screen)[1]);
		// Reset brings the plus buttons back.
		Assert.DoesNotContain("nothing to click", screen);
		Assert.Contains("name=\"alice\" HP=\"0\" HUNGER=\"0\" MENTAL=\"0\" DMG=\"0\" DF=\"0\" CRIT=\"0\" LUCK=\"0\" EVADE=\"0\" TOTAL_POINT=\"21\" UNUSED_POINT=\"21\"",
			game.SaveFile("attribute.xml"));
	}

	[Fact]
	public void SavedSpendBeyondTheLevelIsReset() {
		GameRun game = NewRun();
		// A saved spend of 5 points, while a new hero's level grants only 1, as the points label
		// then shows.
		File.WriteAllText(Path.Combine(game.dir, "attribute.xml"),
			"<characters><character name=\"alice\" DMG=\"5\" TOTAL_POINT=\"5\" UNUSED_POINT=\"0\" USED_POINT=\"5\" /></characters>");
		string screen = game.Play(Start, "click AttributesBtn", "wait 1", "show");
		// The loaded spend is undone and written back, so the file's DMG is 0 too.
		Assert.Contains("tfAttrubuteRoot_3/lbPointValue = 0", screen);
		Assert.Contains("lbCharacterAttributePoint = 1", screen);
		Assert.Contains("DMG=\"0\"", game.SaveFile("attribute.xml"));
	}

	[Fact]
	public void JournalFindUnlocksItsEntryAndLockedEntriesIgnoreTaps() {
		// The forest event opens a popup with the first diary entry. The journal then offers entry
		// 0, while entry 1 stays locked.
		string screen = NewRun(("LOG_EVENT_FOREST_RANDOM2_NEXT_COUNT", 1), ("next_map_pieces_event_count_by_forest", 9)).Play(
			Start, NewGame, "wait 3", "click OpenMapBtn", "wait 1", "click GoToForestBtn", "click GoToForestBtn", "wait 8",
			"click objEventBtn", "wait 1", "show", "click EventLogPopupOutBtn", "wait 1", "click HomeBtn", "wait 3", "click EventLogBtn", "wait 1",
			"click EventLogItem_FOREST_RANDOM2_0", "show", "click EventLogItem_FOREST_RANDOM2_1", "click EventLogOutBtn", "wait 1", "show");
		Assert.Contains("EventLogPopupPanalManager/objTargetPanal/lbTitle = A Hunter's Diary # 1/8", screen);
		// shows[1] is printed after the tap on entry 0, so it holds that entry's text.
		string journal = Shows(screen)[1];
		// The popup closed earlier, so it must not be among the journal show's panels.
		Assert.DoesNotContain("EventLogPopupPanalManager", journal.Split("panels:").Last());
		Assert.Contains("EventLogPanalManager/objTargetPanal/lbTitle = A Hunter's Diary # 1/8", journal);
		Assert.Contains("EventLogPanalManager/objTargetPanal/lbText = Day 1. I set my traps by the stream.", journal);
		// The locked entry has no lines of its own, and a click on it is refused as nothing to
		// click.
		Assert.DoesNotContain("EventLogItem_FOREST_RANDOM2_1/", journal);
		Assert.Contains("nothing to click: EventLogItem_FOREST_RANDOM2_1", screen);
		Assert.DoesNotContain("EventLogPanalManager/objTargetPanal", screen.Split("panels:").Last());
	}

	[Fact]
	public void UnlockedNpcVisitsTheCampAfterSomeRounds() {
		// The pref makes the goblin eligible to visit; the seed then decides on which sleep it
		// comes.
		GameRun game = NewRun(("bitmask_by_npc_trade_able", (int)NPC_BITMASK.GOBLIN));
		// Under this seed the goblin comes on the third sleep.
		game.seed = 8;
		string screen = game.Play(Start, NewGame, "wait 3", "show", "click SleepBtn", "wait 6", "click SleepBtn", "wait 6", "click SleepBtn", "wait 6",
			"click NPC_TradeBtn", "wait 1", "show");
		// The first show comes before any sleep, so no visitor is there yet.
		Assert.DoesNotContain("VisiterUI/lbName", Shows(screen)[0]);
		Assert.Contains("VisiterUI/lbName = Goblin", screen);
		Assert.Contains("TradeItem_4/lbName = Boards", screen);
		Assert.Equal((int)NPC_INDEX.GOBLIN, game.Pref("current_npc"));
		// The visiting NPC and its round count are stored as prefs after the visit starts.
		Assert.Equal(7, game.Pref("turn_by_the_visited_npc"));
	}

	[Fact]
	public void BarterSwapsOneHeldItemAndTheVisitorLeavesAfterItsLastRound() {
		// The goblin is already at camp with 1 round left, so a single sleep ends the visit.
		GameRun game = NewRun(("current_npc", (int)NPC_INDEX.GOBLIN), ("turn_by_the_visited_npc", 1));
		string screen = game.Play(Start, NewGame, "wait 3", "click NPC_TradeBtn", "wait 1",
			"click TradeItem_0", "click TradeItemConfirmPanalManager.Trade", "wait 0.3", "show",
			"click TradeItem_4", "click TradeItemConfirmPanalManager.Trade", "wait 0.3", "show", "click TradePanalManager.Out", "wait 1", "show",
			"click SleepBtn", "wait 6", "click NPC_TradeBtn", "wait 1", "show");
		// Antidote costs poison, which a new hero lacks; boards cost one of the two start logs.
		Assert.Contains("Message/objLabel = Not enough materials.", Shows(screen)[0]);
		// Trading one of the two logs leaves log at 1 and creates a boards button with count 1.
		Assert.Contains("Message/objLabel = Traded Log for a Boards.", screen);
		Assert.Contains("StoredItem_boards_5/lbCount = 1", screen);
		Assert.Equal(1, game.Pref("log"));
		Assert.Equal(1, game.Pref("boards"));
		// The close takes the backpack out with the barter list.
		Assert.DoesNotContain("ItemPanalManager/objTargetPanal", Shows(screen)[2]);
		// shows[3] follows the sleep: the trade panel and the visitor label are both gone.
		string end = Shows(screen)[3];
		Assert.DoesNotContain("TradePanalManager", end);
		Assert.DoesNotContain("VisiterUI/lbName", end);
		Assert.Equal((int)NPC_INDEX.NONE, game.Pref("current_npc"));
	}

	[Fact]
	public void GemShopSellsForGems() {
		GameRun game = NewRun();
		// Buying a log takes three taps: the item, Buy on the confirm box, Buy on the reconfirm
		// box.
		string screen = game.Play(Start, NewGame, "wait 3", "click JOMT_Btn", "wait 1", "click JOMT_ITEM_log_1", "click JOMT_ItemConfirmPanalManager.Buy",
			"click JOMT_ItemReconfirmPanal.Buy", "wait 0.5", "click JOMT_OutBtn", "wait 1", "show");
		Assert.Contains("GemManager/lbCount = 195", screen);
		Assert.DoesNotContain("JOMT_PanalManager", screen.Split("panels:").Last());
		Assert.Equal(195, game.Pref("diamond"));
		// The two start logs plus the one bought give 3.
		Assert.Equal(3, game.Pref("log"));
	}

	[Fact]
	public void GemShopIsLockedWhileItsTurnsCountDownAndNeedsEnoughGems() {
		GameRun game = NewRun(("jomt_turn", 2), ("diamond", 3));
		// The first JOMT_Btn click comes while the turns count down and is refused. Two sleeps
		// later the shop opens, but 3 gems are not enough for the log.
		string screen = game.Play(Start, NewGame, "wait 3", "show", "click JOMT_Btn", "click SleepBtn", "wait 6", "click SleepBtn", "wait 6",
			"click JOMT_Btn", "wait 1", "click JOMT_ITEM_log_1", "click JOMT_ItemConfirmPanalManager.Buy", "click JOMT_ItemReconfirmPanal.Buy", "wait 0.3", "show");
		Assert.Contains("JOMT_Btn/objJOMT_TurnLabel = Turns left: 2", screen);
		Assert.Contains("not clickable (collider off): JOMT_Btn", screen);
		Assert.Contains("Message/objLabel = Not enough gems.", screen);
		// The failed buy spends no gems and adds no log.
		Assert.Equal(3, game.Pref("diamond"));
		Assert.Equal(2, game.Pref("log"));
	}

	[Fact]
	public void FullBackpackTakesNoNewItemFromBarterOrShop() {
		GameRun game = NewRun();
		game.Play(Start, NewGame, "wait 3");
		// Five more item kinds are set after the first run, which the test expects to fill the
		// backpack.
		foreach (string item in new[] { "stone", "herb", "mold", "poison", "bone" })
			game.SetPref(item, 1);
		game.SetPref("current_npc", (int)NPC_INDEX.GOBLIN);
		// The goblin is set to stay 5 rounds so the barter is open in the Continue run.
		game.SetPref("turn_by_the_visited_npc", 5);
		string screen = game.Play(Start, "click ContinueBtn", "wait 3", "click NPC_TradeBtn", "wait 1", "click TradeItem_4",
			"click TradeItemConfirmPanalManager.Trade", "wait 0.3", "show", "click TradePanalManager.Out", "click JOMT_Btn", "wait 1",
			"click JOMT_ITEM_wheat_12", "click JOMT_ItemConfirmPanalManager.Buy", "click JOMT_ItemReconfirmPanal.Buy", "wait 0.3",
			"click JOMT_ITEM_stone_2", "click JOMT_ItemConfirmPanalManager.Buy", "click JOMT_ItemReconfirmPanal.Buy", "wait 0.3");
		// The boards trade and the wheat buy must both be refused because the backpack is full.
		Assert.Contains("Message/objLabel = Your backpack is full.", screen);
		Assert.Equal(2, game.Pref("log"));
		Assert.Equal(0, game.Pref("boards"));
		Assert.Equal(0, game.Pref("wheat"));
		// A held item still stacks.
		Assert.Equal(2, game.Pref("stone"));
		// Only the stone buy went through and charged gems.
		Assert.Equal(195, game.Pref("diamond"));
	}
}
