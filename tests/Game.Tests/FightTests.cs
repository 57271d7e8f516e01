/*
 * Drives whole fights and camp turns through `GameRun`, which starts the built game in its own
 * process, types newline-joined commands and reads back both the printed screen and the saved
 * PlayerPrefs and equipment files. Each test seeds a save folder with `SetPref` or a written
 * `equipment.xml`, plays a script, then asserts on the text after each `show` and on saved values.
 * Several tests call `Play` twice on one `GameRun`, so the second run continues from whatever the
 * first one saved. The command fragments below are plain strings, joined by `\n` and then
 * concatenated into longer scripts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Fights and the camp, played through the start. GAME_SEED 1 makes each fight repeat.</summary>
public class FightTests {
	/// <summary>
	/// The waits before and after the click give the menu time to appear and the scene time to load
	/// before the next command.
	/// </summary>
	const string NewGame = "wait 3\nclick NewGameBtn\nwait 3";
	const string Continue = "wait 3\nclick ContinueBtn\nwait 3";
	const string Forest = "click OpenMapBtn\nclick GoToForestBtn\nclick GoToForestBtn\nwait 3";
	/// <summary>Under this seed the first forest round after entering is a battle with a squirrel.</summary>
	const int BattleSeed = 30;
	/// <summary>
	/// Only meets a squirrel when the run uses `BattleSeed`; with the default seed the round after
	/// `NextBtn` may be something else.
	/// </summary>
	const string Battle = NewGame + "\n" + Forest + "\nclick NextBtn\nwait 3";
	/// <summary>
	/// Written over `equipment.xml` in the save folder before a run, so the bear fights start with
	/// this gear.
	/// </summary>
	const string Gear = "<equipments><equipment name='tier5_sword' native_id='1' condition='80' slot='3'/>"
		+ "<equipment name='tier5_armor' native_id='2' condition='80' slot='2'/><equipment name='tier5_helmet' native_id='3' condition='80' slot='1'/></equipments>";

	/// <summary>A run started and saved by an earlier play (tutorial done), then the given saved values.</summary>
	static GameRun Saved(params object[] prefs) {
		// The tutorial flag is written before the first play so the new game skips straight to
		// camp, and that play leaves a saved run for `Continue`.
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		game.Play(NewGame);
		// Arguments come in key, value pairs; an odd count throws on `prefs[i + 1]`. Each value's
		// C# type (int, float or other) decides the type tag `SetPref` writes.
		for (int i = 0; i < prefs.Length; i += 2)
			game.SetPref((string)prefs[i], prefs[i + 1]);
		return game;
	}

	static string Repeat(string commands, int times) {
		// Joins with newlines so each copy of a multi-line fragment stays a separate series of
		// typed commands.
		return string.Join("\n", Enumerable.Repeat(commands, times));
	}

	/// <summary>What each `show` printed, in order.</summary>
	static string[] Shows(string screen) {
		// The text before the first `> show` is dropped by `Skip(1)`, so `shows[0]` is what the
		// first `show` printed. Each part runs up to the next `show`, so it also holds any output
		// of the commands typed after it.
		return screen.Split("> show").Skip(1).ToArray();
	}

	[Fact]
	public void ManualFightLowersTheMonsterAndLootsItOnItsDeath() {
		// The seed is set before `Play` because it is passed to the game process when it starts.
		GameRun game = new GameRun { seed = BattleSeed };
		game.SetPref("able_tutorial", 1);
		// Two attacks take the squirrel from 10 HP to 0.3 and two more kill it, with a `show`
		// before, between and after.
		string[] shows = Shows(game.Play(Battle, "show", Repeat("click targetBtnArr2\nwait 3", 2), "show", Repeat("click targetBtnArr2\nwait 3", 2), "show"));
		Assert.Contains("lbTargetName = Squirrel", shows[0]);
		// The three attacks scale Alice's 4-7 by 0.7, 1 and 1.5; the squirrel's 2 ± 1/3 less defence 1 is floored at 0.5.
		Assert.Contains("lbTargetDmg00 = 2.8 - 4.9", shows[0]);
		Assert.Contains("lbTargetDmg02 = 6.0 - 10.5", shows[0]);
		// 2 x 2/3 - 1 = 0.33 is floored to 0.5, and 2 x 4/3 - 1 = 1.67 prints as 1.7.
		Assert.Contains("lbTargetDmg = 0.5 - 1.7", shows[0]);
		Assert.Contains("lbTargetHp = 0.3 / 10", shows[1]);
		Assert.DoesNotContain("FightPanalManager", shows[2]);
		Assert.Contains("tfBtnRoot_0/lbTextName = Search", shows[2]);
		Assert.DoesNotContain("HpBarUI/lbValue = 100/100", shows[2]);
		// One piece of the squirrel's loot on top of the starter pack's 3 berries, saved at once.
		Assert.Equal(4, game.Pref("berry") + game.Pref("small_meat"));
		// The mental value read from the bar text, between `MentalBarUI/lbValue = ` and `/`, must
		// match the saved pref, so the fight's change was saved as well as shown.
		Assert.Equal(game.Pref("Character_Mental"), int.Parse(shows[2].Split("MentalBarUI/lbValue = ")[1].Split('/')[0]));
	}

	[Fact]
	public void AutoMovesOnAndFightsUntilTurnedOff() {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		// Auto is switched on for 20 waits, then off, and the `wait 10` checks that time stops
		// passing once it is off.
		string[] shows = Shows(game.Play(NewGame, Forest, "click AutoBtn", "wait 20", "show", "click AutoBtn", "show", "wait 10", "show"));
		Assert.Contains("AutoBtn/tcByLabel = Stop Auto", shows[0]);
		Assert.DoesNotContain("DayUI/lbDayTime = 3/12", shows[0]);
		Assert.Contains("AutoBtn/tcByLabel = Auto Explore", shows[1]);
		// Takes the day-time text up to the end of its line, so the last check compares the exact
		// value.
		string day = shows[1].Split("DayUI/lbDayTime = ")[1].Split('\n')[0];
		Assert.Contains("DayUI/lbDayTime = " + day, shows[2]);
		Assert.True(game.Pref("map_explore_count_by_forest") > 1);
	}

	[Fact]
	public void EscapeAndFleeEndTheFightForTheirGemCost() {
		GameRun game = new GameRun { seed = BattleSeed };
		game.SetPref("able_tutorial", 1);
		string[] shows = Shows(game.Play(Battle, "click EscapeBtn", "wait 3", "show",
			"click NextBtn\nwait 3\nclick NextBtn\nwait 3\nclick NextBtn\nwait 3", "show", "click HomeBtnByInBattle", "wait 3", "show"));
		// The asserts imply a 200-gem start: escaping costs 10 (190) and takes one hour, from 4/12
		// to 5/12.
		Assert.Contains("GemManager/lbCount = 190", shows[0]);
		Assert.Contains("DayUI/lbDayTime = 5/12", shows[0]);
		Assert.DoesNotContain("FightPanalManager", shows[0]);
		Assert.Contains("lbTargetName = Rabbit", shows[1]);
		// Leaving for home mid-fight costs 15 more, 190 to 175, and the saved gem count matches
		// the screen.
		Assert.Contains("GemManager/lbCount = 175", shows[2]);
		Assert.DoesNotContain("FightPanalManager", shows[2]);
		Assert.DoesNotContain("GuidePanalManager", shows[2]);
		Assert.Equal(175, game.Pref("diamond"));
	}

	[Fact]
	public void TooFewGemsShowNotEnoughGemAndTheFightGoesOn() {
		GameRun game = new GameRun { seed = BattleSeed };
		game.SetPref("able_tutorial", 1);
		game.SetPref("diamond", 5);
		// With 5 gems both escape and going home are refused, so the same squirrel fight is still
		// shown and no hour passes.
		string[] shows = Shows(game.Play(Battle, "click EscapeBtn", "click HomeBtnByInBattle", "show", "click targetBtnArr1", "wait 3", "show"));
		Assert.Contains("Message/objLabel = Not enough gems.", shows[0]);
		Assert.Contains("DayUI/lbDayTime = 4/12", shows[0]);
		Assert.Contains("FightPanalManager/objTargetPanal", shows[0]);
		Assert.Contains("lbTargetName = Squirrel", shows[1]);
		Assert.Contains("DayUI/lbDayTime = 4/12", shows[1]);
		Assert.Equal(5, game.Pref("diamond"));
	}

	[Fact]
	public void GoingHomeRollsBackTheOpenLogEventAndTheFarmLeadsBackToCamp() {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		// Entering the forest turns up a journal find (FOREST_RANDOM2) that is left unread.
		string[] shows = Shows(game.Play(NewGame, Forest, "click HomeBtn", "wait 3", "show"));
		Assert.DoesNotContain("GuidePanalManager", shows[0]);
		Assert.Equal(0, game.Pref("LOG_EVENT_FOREST_RANDOM2"));
		Assert.Equal(2, game.Pref("LOG_EVENT_FOREST_RANDOM2_NEXT_COUNT"));
		// `GetValueOrDefault` is used because this key may be missing from the save, where `Pref`
		// would throw.
		Assert.NotEqual("2", game.Prefs().GetValueOrDefault("LOG_EVENT_WASTELAND_RANDOM1_NEXT_COUNT"));
		Assert.Equal(3, game.Pref("Season_DayTime"));

		// The second play continues the same save, going to the farm and back before a second
		// forest trip.
		game.Play(Continue, "click FarmBtn", "wait 2", "click HomeBtn", "wait 2", Forest);
		Assert.Equal(2, game.Pref("map_explore_count_by_forest"));
	}

	[Fact]
	public void GoingHomeAfterTheLastMapPieceShowsTheMapOpenedNotice() {
		// One piece short of the map: three pieces owned and the next piece due at the next event.
		GameRun game = Saved("map_pieces_count_by_wasteland", 3, "next_map_pieces_event_count_by_wasteland", 1);
		string[] shows = Shows(game.Play(Continue, Forest, "click objEventBtn", "wait 1", "click HomeBtn", "wait 4", "show"));
		Assert.Contains("TutorialConfirmPanalManager/objTargetPanal/lbTitle = New Area", shows[0]);
		Assert.Contains("The Wasteland map is complete.", shows[0]);
		Assert.Equal(4, game.Pref("map_pieces_count_by_wasteland"));
	}

	[Fact]
	public void SleepPassesATurnWithItsHpGainAndWarnsOfTheNight() {
		// Saved values are written after the new game, and each `SetPref` adds another line to the
		// prefs file.
		GameRun game = Saved("Character_Hp", 50f, "Season_DayTime", 6, "raid_count", 7);
		string[] shows = Shows(game.Play(Continue, "click SleepBtn", "wait 4", "show", "click SleepBtn", "wait 4", "show"));
		// 4 for the sleep and 1 for spring's HP_UP buff.
		Assert.Contains("HpBarUI/lbValue = 55/100", shows[0]);
		Assert.Contains("DayUI/lbDayTime = 7/12", shows[0]);
		Assert.Contains("lbText = Night is falling. Light the campfire.", shows[0]);
		// Sleeping lowers the raid countdown by one, from the saved 7 to 6.
		Assert.Contains("RaidUI/objRoot/lbCount = 6", shows[0]);
		Assert.Contains("lbText = It is dark at camp. Light the campfire.", shows[1]);
		Assert.Equal(8, game.Pref("Season_DayTime"));
	}

	[Fact]
	public void RaidAtZeroFightsWolvesInCampOrFieldAndAQuitRunComesBackFromTheBackup() {
		GameRun game = Saved("raid_count", 1);
		// A countdown of 1 hits zero on sleeping, so the wolf raid starts; both escape buttons are
		// then missing and their clicks print `nothing to click`.
		string screen = game.Play(Continue, "click SleepBtn", "wait 5", "show", "click HomeBtnByInBattle", "click EscapeBtn");
		Assert.Contains("lbTargetName = Wolf", screen);
		// `[1]` is the first `show` output, the same as `shows[0]`.
		Assert.DoesNotContain("RaidUI/objRoot/lbCount", screen.Split("> show")[1]);
		Assert.Contains("nothing to click: HomeBtnByInBattle", screen);
		Assert.Contains("nothing to click: EscapeBtn", screen);
		Assert.Equal(1, game.Pref("isRaiding"));
		Assert.Equal(1, game.Pref("raid_count_backup"));
		// The next raid's countdown was rolled 2 or 3 below the one just used.
		int next = game.Pref("next_raid_remain_time_backup");
		Assert.Equal(next, game.Pref("raid_count"));
		Assert.Equal(next, game.Pref("current_raid_max"));
		// Worked range: if the backup countdown is 9, the next one lies between 6 and 7.
		Assert.InRange(game.Pref("next_raid_remain_time"), next - 3, next - 2);

		// The quit run restarts one turn before the raid, which now falls on entering the forest.
		string[] shows = Shows(game.Play(Continue, "show", Forest, "wait 2", "show", Repeat("click targetBtnArr1\nwait 3", 12), "click HomeBtn", "wait 3", "show"));
		Assert.Contains("RaidUI/objRoot/lbCount = 1", shows[0]);
		Assert.Contains("lbTargetName = Wolf", shows[1]);
		Assert.DoesNotContain("FightPanalManager", shows[2]);
		Assert.DoesNotContain("GuidePanalManager", shows[2]);
		Assert.Equal(0, game.Pref("isRaiding"));
		Assert.Equal(1, game.Pref("meat") + game.Pref("fur") + game.Pref("wolf_teeth"));
		Assert.True(game.Pref("raid_level") > 0);
	}

	[Fact]
	public void ScheduledBossAppearsOnItsMapAndCancelPassesIt() {
		// The last hour of the last winter day: the next turn starts spring, whose boss is the forest bear.
		GameRun game = Saved("Season_SeasonTime", 47, "Season_DayTime", 12, "Season_State", (int)SEASON_STATE.WINTER);
		// Cancel on the boss prompt clears the scheduled boss (-1) and records index 0 as passed.
		string[] shows = Shows(game.Play(Continue, "click SleepBtn", "wait 4", Forest, "wait 2", "show", "click FightConfirmPanalManager.Cancel", "wait 2", "show"));
		Assert.Contains("FightConfirmPanalManager/objTargetPanal/lbTitle = Giant Bear", shows[0]);
		Assert.DoesNotContain("FightPanalManager", shows[1]);
		Assert.DoesNotContain("FightConfirmPanalManager", shows[1]);
		Assert.Equal(-1, game.Pref("boss_index"));
		Assert.Equal(0, game.Pref("pass_boss_index"));

		// A later boss is scheduled; a relaunch keeps the passed one's index.
		game.SetPref("boss_index", 1);
		// Going back to the menu leaves both indexes as they were.
		game.Play(Continue, "click RobbyToMenuBtn", "wait 1");
		Assert.Equal(1, game.Pref("boss_index"));
		Assert.Equal(0, game.Pref("pass_boss_index"));
	}

	[Fact]
	public void BossFoughtWithOkDropsItsWholeLootPack() {
		GameRun game = Saved("boss_index", 0);
		File.WriteAllText(Path.Combine(game.dir, "equipment.xml"), Gear);
		// The escape click is expected to fail here, as the boss fight offers no escape button.
		string[] shows = Shows(game.Play(Continue, Forest, "wait 2", "click FightConfirmPanalManager.Ok", "wait 3", "show", "click EscapeBtn",
			Repeat("click targetBtnArr1\nwait 2", 14), "wait 3", "click HomeBtn", "wait 3", "show"));
		Assert.Contains("lbTargetName = Bear", shows[0]);
		// Knight sword, armour and helmet: 22-31 damage; the bear's 14 ± 1/3 less defence 13 bottoms out at 0.5.
		Assert.Contains("lbTargetDmg01 = 22.0 - 31.0", shows[0]);
		// 14 x 2/3 - 13 is below zero and becomes 0.5; 14 x 4/3 - 13 = 5.67 prints as 5.7.
		Assert.Contains("lbTargetDmg = 0.5 - 5.7", shows[0]);
		Assert.Contains("nothing to click: EscapeBtn", shows[0]);
		Assert.DoesNotContain("FightPanalManager", shows[1]);
		Assert.Equal(-1, game.Pref("boss_index"));
		Assert.Equal(2, game.Pref("bear_fur"));
		Assert.Equal(3, game.Pref("meat"));

		// With ten stacks in the bag, loot that has no stack there is dropped.
		game = Saved("boss_index", 0, "herb", 1, "bone", 1);
		File.WriteAllText(Path.Combine(game.dir, "equipment.xml"), Gear);
		string screen = game.Play(Continue, Forest, "wait 2", "click FightConfirmPanalManager.Ok", "wait 3", Repeat("click targetBtnArr1\nwait 2", 14), "wait 3", "show", "click HomeBtn", "wait 3");
		Assert.Contains("Message/objLabel = Your backpack is full.", screen);
		Assert.Equal(0, game.Pref("bear_fur"));
		Assert.Equal(0, game.Pref("meat"));
	}

	[Fact]
	public void GameOverRewardsTheSurvivedDaysAndWipesTheRun() {
		// Starving at 5 HP: the sleep's +5 cannot cover the 15 that hunger at 0 costs.
		GameRun game = Saved("Character_Hp", 5f, "Character_Hunger", 0, "current_survival_day", 10, "exp_point", 7, "diamond", 100);
		// `GameOverToMenuBtn` is clicked once before death to show it cannot yet be clicked.
		string screen = game.Play(Continue, "click GameOverToMenuBtn", "click SleepBtn", "wait 8", "show", "click GameOverToMenuBtn", "wait 3", "show");
		string[] shows = Shows(screen);
		// The button is on the game-over panel: before the death there is none to click.
		Assert.Contains("nothing to click: GameOverToMenuBtn", screen.Split("> show")[0]);
		Assert.Contains("GameOverPanalManager/objTargetPanal/lbCount = 10", shows[0]);
		Assert.Contains("GameOverPanalManager/objTargetPanal/lbGemCount = 14", shows[0]);
		Assert.Contains("MenuPanalManager/objTargetPanal", shows[1]);
		Assert.DoesNotContain("GameOverPanalManager", shows[1]);
		// Ten survived days pay 14 gems: 100 + 14 = 114. The new-game flag is set and the bag is
		// emptied, but the experience points are kept.
		Assert.Equal(114, game.Pref("diamond"));
		Assert.Equal(1, game.Pref("NewGame"));
		Assert.Equal(0, game.Pref("berry"));
		Assert.Equal(7, game.Pref("exp_point"));

		// Under 5 days the reward is a single gem.
		game = Saved("Character_Hp", 5f, "Character_Hunger", 0);
		Assert.Contains("lbGemCount = 1\n", game.Play(Continue, "click SleepBtn", "wait 8", "show"));
		// No saved gem count here, so the single gem lands on the 200 start: 201.
		Assert.Equal(201, game.Pref("diamond"));
	}

	[Fact]
	public void LitTorchInDaylightOrByTheCampfireAsksToBeTurnedOff() {
		const string Torch = "<equipments><equipment name='torch' native_id='1' condition='15' slot='5'/></equipments>";
		GameRun game = Saved();
		// A torch lit by hand in this session.
		File.WriteAllText(Path.Combine(game.dir, "equipment.xml"), Torch.Replace("'5'", "'-5'"));
		string screen = game.Play(Continue, "click BackpackBtn", "click StoredItem_torch_0", "click ItemEquipPanalManager.Equip", "click BackpackOutBtn",
			"click SleepBtn", "wait 4", "show", "click YesOrNoConfirmPanalManager.Ok", "wait 1");
		Assert.Contains("lbText = It is daytime. Put out your torch to save it?", screen);
		// The save is read after Ok, so this checks the slot as saved once the prompt was
		// answered.
		Assert.Contains("slot=\"-5\"", game.SaveFile("equipment.xml"));

		// By night a burning campfire asks instead; Cancel keeps the torch lit.
		File.WriteAllText(Path.Combine(game.dir, "equipment.xml"), Torch);
		// Hour 9 with campfire time left gives the campfire prompt in place of the daytime one.
		game.SetPref("Season_DayTime", 9);
		game.SetPref("campfire_time", 3);
		screen = game.Play(Continue, "click SleepBtn", "wait 4", "show", "click YesOrNoConfirmPanalManager.Cancel", "wait 1");
		Assert.Contains("lbText = The campfire is lit. Put out your torch to save it?", screen);
		Assert.Contains("slot=\"5\"", game.SaveFile("equipment.xml"));
	}
}
