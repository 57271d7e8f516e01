/*
 * Plays area exploration from one shared saved game and checks screens, prefs and save files. The
 * Lazy saved game is built once. Saved copies its files into a fresh GameRun and overwrites chosen
 * prefs, so each test starts from an edited copy. Enter resumes the game, opens the map and goes
 * into an area. Tests then read printed text, split on "> show", along with Pref values, item
 * totals from Units, and XML files from SaveFile.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Exploring: the map and its areas, rounds, field spots, events, days and weather.</summary>
public class ExploreTests {
	/// <summary>A new game saved once (tutorial done), copied into each test's own save folder.</summary>
	static readonly Lazy<GameRun> saved = new Lazy<GameRun>(() => {
		// Lazy's default mode builds this once even when tests run in parallel, and every copy is
		// taken from it.
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		game.Play("wait 3", "click NewGameBtn", "wait 3");
		return game;
	});

	/// <summary>The saved game with some values changed, as an earlier run would have left them.</summary>
	static GameRun Saved(params object[] prefs) {
		GameRun game = new GameRun();
		// Only the files are copied, so a test writing to its own folder leaves the shared save
		// and other tests untouched.
		foreach (string file in Directory.GetFiles(saved.Value.dir))
			File.Copy(file, Path.Combine(game.dir, Path.GetFileName(file)));
		// Arguments are name/value pairs, as in Saved("Season_DayTime", 6); an odd count throws
		// when prefs[i + 1] is read.
		for (int i = 0; i < prefs.Length; i += 2)
			game.SetPref((string)prefs[i], prefs[i + 1]);
		return game;
	}

	/// <summary>Continues the saved game, opens the map and enters the area, then does the rest.</summary>
	static string Enter(GameRun game, string area, params string[] then) {
		// The area button is clicked twice in a row before the wait.
		string[] go = { "wait 3", "click ContinueBtn", "wait 3", "click OpenMapBtn", "wait 1", "click GoTo" + area + "Btn", "click GoTo" + area + "Btn", "wait 3" };
		return game.Play(go.Concat(then).ToArray());
	}

	/// <summary>Units of every item the save holds.</summary>
	static int Units(GameRun game) {
		// Adds the saved count of every ITEM_INDEX name in lower case; absent names count 0, so
		// log 2 and grass 3 with nothing else give 5. A value that is not an integer makes
		// int.Parse throw.
		return Enum.GetNames(typeof(ITEM_INDEX)).Select(n => n.ToLower()).Sum(n => game.Prefs().TryGetValue(n, out string v) ? int.Parse(v) : 0);
	}

	[Fact]
	public void TheMapEntersTheChosenAreaWhileALockedOneOnlyShowsItsNotice() {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		string[] screen = game.Play("wait 3", "click NewGameBtn", "wait 3", "click OpenMapBtn", "wait 1", "click GoToWastelandBtn",
			"click objLockArr0", "show", "click DefaultComfirmPanalManager.Ok", "click MapOutBtn", "show",
			"click OpenMapBtn", "wait 1", "click GoToForestBtn", "click GoToForestBtn", "wait 3", "show").Split("> show");
		// screen[0] holds everything before the first show, including the refused click on the
		// locked wasteland button.
		Assert.Contains("not clickable (collider off): GoToWastelandBtn", screen[0]);
		Assert.Contains("lbText = This area is locked.", screen[1]);
		Assert.Contains("lbPiecesArr0 = 0/4", screen[1]);
		// The trailing comma matches only the panel entry itself, not longer paths beneath it.
		Assert.DoesNotContain("MapPanalManager/objTargetPanal,", screen[2]);
		// Entering the forest leaves the day at 3/12.
		Assert.Contains("DayUI/lbDayTime = 3/12", screen[3]);
		Assert.Contains("tfBtnRoot_0/lbTextName = Search", screen[3]);
		Assert.DoesNotContain("I'm soaked from the rain.", screen[3]);
		// Only the entered area's count rises; the refused wasteland stays 0.
		Assert.Equal(1, game.Pref("map_explore_count_by_forest"));
		Assert.Equal(0, game.Pref("map_explore_count_by_wasteland"));
	}

	[Fact]
	public void NextRoundMovesTimeOnOnceAndNightfallWarnsWithoutATorch() {
		// Starts at day time 6, so one entry and one round cross into night.
		GameRun game = Saved("Season_DayTime", 6);
		// Next is clicked twice, yet the forest count ends at 2 (one entry plus one round) and
		// time at 8.
		string[] screen = Enter(game, "Forest", "show", "click DefaultComfirmPanalManager.Ok", "click NextBtn", "click NextBtn", "wait 4", "show").Split("> show");
		Assert.Contains("lbText = Night is falling and you have no light.", screen[1]);
		Assert.Contains("DayUI/lbDayTime = 8/12", screen[2]);
		Assert.Contains("lbText = It is dark and you have no torch.", screen[2]);
		// Spring night -2, no light -18.
		Assert.Contains("MentalBarUI/lbValue = 79/100", screen[2]);
		Assert.Equal(2, game.Pref("map_explore_count_by_forest"));
		Assert.Equal(8, game.Pref("Season_DayTime"));
		Assert.Equal((int)DAY_STATE.NIGHT_TIME, game.Pref("Season_Day"));
		// The journal find left unopened in the first round is rolled back on its own countdown.
		Assert.Equal(0, game.Pref("LOG_EVENT_FOREST_RANDOM2"));
		Assert.InRange(game.Pref("LOG_EVENT_FOREST_RANDOM2_NEXT_COUNT"), 1, 2);
		// Only the forest event's countdown is written; no key is made for a wasteland event.
		Assert.False(game.Prefs().ContainsKey("LOG_EVENT_WASTELAND_RANDOM1_NEXT_COUNT"));
	}

	[Fact]
	public void EachFieldSpotPutsOneToThreeUnitsInTheBackpack() {
		GameRun game = Saved();
		int before = Units(game);
		string screen = Enter(game, "Forest", "show", "click tfBtnRoot_0", "click tfBtnRoot_1", "click tfBtnRoot_2", "wait 1", "click HomeBtn", "wait 3");
		// Each Search label counts as one spot, so spots is between one and three.
		int spots = Regex.Matches(screen, "lbTextName = Search").Count;
		Assert.InRange(spots, 1, 3);
		// Each spot adds one to three units: with 2 spots the gain must lie between 2 and 6.
		Assert.InRange(Units(game) - before, spots, 3 * spots);
	}

	[Fact]
	public void AFullBackpackDropsWhatIsFound() {
		// These five kinds, with the start pack, leave no free stack.
		GameRun game = Saved("herb", 1, "bone", 1, "fur", 1, "rope", 1, "wheat", 1);
		int before = Units(game);
		string screen = Enter(game, "Forest", "click tfBtnRoot_0", "wait 1", "show", "click HomeBtn", "wait 3");
		Assert.Contains("Message/objLabel = Your backpack is full.", screen);
		// The unit total is unchanged: nothing found was kept.
		Assert.Equal(before, Units(game));
	}

	[Fact]
	public void AJournalFindIsRecordedWhenOpened() {
		GameRun game = Saved();
		string screen = Enter(game, "Forest", "click objEventBtn", "wait 1", "show");
		Assert.Contains("EventLogPopupPanalManager/objTargetPanal/lbTitle = A Hunter's Diary # 1/8", screen);
		Assert.Equal(1, game.Pref("LOG_EVENT_FOREST_RANDOM2"));
	}

	[Fact]
	public void TheFourthMapPieceOpensTheNextArea() {
		// Three pieces and a countdown of 1 put the fourth piece on the first forest entry.
		GameRun game = Saved("map_pieces_count_by_wasteland", 3, "next_map_pieces_event_count_by_wasteland", 1);
		// The piece notice and the completion notice are each confirmed with
		// TutorialConfirmPanalManager.Ok before the wasteland is entered.
		string[] screen = Enter(game, "Forest", "click objEventBtn", "wait 1", "show", "click TutorialConfirmPanalManager.Ok", "click HomeBtn", "wait 4", "show",
			"click TutorialConfirmPanalManager.Ok", "click OpenMapBtn", "wait 1", "click GoToWastelandBtn", "click GoToWastelandBtn", "wait 3").Split("> show");
		Assert.Contains("You found a piece of the Wasteland map. (4/4)", screen[1]);
		Assert.Contains("The Wasteland map is complete.", screen[2]);
		// The fourth piece is saved, and the newly opened wasteland can be entered once.
		Assert.Equal(4, game.Pref("map_pieces_count_by_wasteland"));
		Assert.Equal(1, game.Pref("map_explore_count_by_wasteland"));

		// A sign left unopened rolls its own countdown back to 2 or 3, less the next round's count.
		game = Saved("next_map_pieces_event_count_by_wasteland", 1);
		Enter(game, "Forest", "click NextBtn", "wait 3");
		// The countdown ends between 1 and 2.
		Assert.InRange(game.Pref("next_map_pieces_event_count_by_wasteland"), 1, 2);
	}

	[Fact]
	public void AnNpcGivenWhatItAsksBecomesATraderAndAShortfallDisablesGiving() {
		// Sets the lion event and pushes the two other countdowns to 5. Append and ToArray build
		// new arrays, so this array is reused unchanged for both games.
		object[] lion = { "GIVE_NPC_LION_FOREST", 1, "LOG_EVENT_FOREST_RANDOM2_NEXT_COUNT", 5, "LOG_EVENT_COLLECT_FOOD_NEXT_COUNT", 5, "fur", 2 };
		GameRun shortOfMeat = Saved(lion.Append("meat").Append(2).ToArray());
		string screen = Enter(shortOfMeat, "Forest", "click objEventBtn", "wait 1", "show", "click objGiveOrRepairBtn");
		Assert.Contains("lbText = I haven't eaten in days.", screen);
		// With two meat the give button's collider is off, so the click is refused.
		Assert.Contains("not clickable (collider off): objGiveOrRepairBtn", screen);

		GameRun game = Saved(lion.Append("meat").Append(4).ToArray());
		screen = Enter(game, "Forest", "click objEventBtn", "wait 1", "click objGiveOrRepairBtn", "wait 1", "click EventConfirmPanalManager.Ok", "wait 1", "show",
			"click DefaultComfirmPanalManager.Ok", "click HomeBtn", "wait 3");
		Assert.Contains("lbText = You can now trade with the Lion.", screen);
		// Meat goes from 4 to 1 and fur from 2 to 0.
		Assert.Equal(1, game.Pref("meat"));
		Assert.Equal(0, game.Pref("fur"));
		// The lion's event is saved as -10.
		Assert.Equal(-10, game.Pref("GIVE_NPC_LION_FOREST"));
		// The trade mask equals LION alone.
		Assert.Equal((int)NPC_BITMASK.LION, game.Pref("bitmask_by_npc_trade_able"));
	}

	[Fact]
	public void TheSeasonTurnsAfterItsDaysWithItsBuffAndTheCountersRise() {
		// Day time 12 and season time 11 make the entry turn the day and the season.
		GameRun game = Saved("map_pieces_count_by_swamp", 4, "Season_DayTime", 12, "Season_SeasonTime", 11);
		string screen = Enter(game, "Swamp", "show");
		Assert.Contains("Message/objLabel = The season has changed.", screen);
		// Season time moves from 11 to 12.
		Assert.Contains("SeasonUI/lbSeasonTime = 12/48", screen);
		Assert.Contains("SeasonUI/lbDayCount = Days Survived 2", screen);
		Assert.Equal((int)SEASON_STATE.SUMMER, game.Pref("Season_State"));
		// The turn raises exp_point, the survival day and the swamp count to the values below.
		Assert.Equal(1, game.Pref("exp_point"));
		Assert.Equal(2, game.Pref("current_survival_day"));
		Assert.Equal(1, game.Pref("map_explore_count_by_swamp"));
		// The summer buff is written to buff.xml, and BUFF_HP_UP is not.
		Assert.Contains("BUFF_HEAT", game.SaveFile("buff.xml"));
		Assert.DoesNotContain("BUFF_HP_UP", game.SaveFile("buff.xml"));
	}

	[Fact]
	public void RainWetsAndWinterChillsByLocalDatasRules() {
		GameRun game = Saved("map_pieces_count_by_ruins", 4, "Season_DayTime", 5, "Season_SeasonTime", 10);
		string screen = Enter(game, "Ruins", "show");
		// The rainy season pours (strong rain, +12); wetness then costs 12/10+1 mental besides spring's 1.
		Assert.Contains("WetUI/lbCount = 12%", screen);
		Assert.Contains("MentalBarUI/lbValue = 97/100", screen);
		// The wetness shown is also saved as wet_count.
		Assert.Equal(12, game.Pref("wet_count"));
		Assert.Equal(1, game.Pref("map_explore_count_by_ruins"));

		// Winter with season time 37: entering Roland adds 8 wetness.
		game = Saved("map_pieces_count_by_roland", 4, "Season_SeasonTime", 37, "Season_State", (int)SEASON_STATE.WINTER);
		Assert.Contains("WetUI/lbCount = 8%", Enter(game, "Roland", "show"));
		Assert.Equal(8, game.Pref("wet_count"));
		Assert.Equal(1, game.Pref("map_explore_count_by_roland"));
	}

	[Fact]
	public void AtNightAnAreaWarnsOfTheDarkWithoutALightYetCanBeEntered() {
		GameRun game = Saved("Season_DayTime", 9, "Season_Day", (int)DAY_STATE.NIGHT_TIME, "map_pieces_count_by_wasteland", 4);
		// Written out instead of using Enter, because a show must fall between the two wasteland
		// clicks to catch the warning.
		string screen = game.Play("wait 3", "click ContinueBtn", "wait 3", "click OpenMapBtn", "wait 1", "click GoToWastelandBtn", "show",
			"click DefaultComfirmPanalManager.Ok", "click GoToWastelandBtn", "wait 3");
		Assert.Contains("lbText = It is night and you have no light. Exploring now is dangerous.", screen);
		// After Ok the second click still enters, so the count becomes 1.
		Assert.Equal(1, game.Pref("map_explore_count_by_wasteland"));
	}

	[Fact]
	public void TheDarkCaveWarnsWithoutATorchAndCostsMental() {
		GameRun game = Saved("map_pieces_count_by_cave", 4);
		// screen[1] is the warning after the first cave click, and screen[2] is the screen after
		// entering.
		string[] screen = game.Play("wait 3", "click ContinueBtn", "wait 3", "click OpenMapBtn", "wait 1", "click GoToCaveBtn", "show",
			"click DefaultComfirmPanalManager.Ok", "click GoToCaveBtn", "wait 3", "show").Split("> show");
		Assert.Contains("lbText = The cave is pitch dark. Bring a torch.", screen[1]);
		// Spring day -1, the dark cave -18.
		Assert.Contains("MentalBarUI/lbValue = 81/100", screen[2]);
		Assert.Equal(1, game.Pref("map_explore_count_by_cave"));
	}
}
