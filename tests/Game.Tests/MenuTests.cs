/*
 * Drives the built game through GameRun, one new process per Play call, and checks the screen it
 * prints and the PlayerPrefs it saves. Each test gets a fresh save folder. A SetPref between two
 * Play calls writes what an earlier launch would have left, so the next launch starts from it.
 * Screen checks look for "object/label = text" lines. Saved values are read back as ints through
 * Pref.
 */
using UnityEngine;
using Xunit;

/// <summary>Launch and the menu, played through the start.</summary>
public class MenuTests {
	[Fact]
	public void LaunchLoadsTheSaveAndShowsTheMenuInTheSavedLanguage() {
		GameRun game = new GameRun();
		string screen = game.Play("wait 3", "show");
		Assert.Contains("GameManager/lbVersion = Version 1.0.0", screen);
		Assert.Contains("NewGameBtn/lbText = New Game", screen);
		Assert.Contains("HpBarUI/lbValue = 100/100", screen);
		// A fresh folder has no PlayerPrefs.txt, so this 200 comes from what the first launch
		// itself saved.
		Assert.Equal(200, game.Pref("diamond"));

		// The cast to int makes SetPref tag the line "i". SetPref appends, and Prefs lets a later
		// line for the same key replace an earlier one.
		game.SetPref("language", (int)SystemLanguage.Korean);
		Assert.Contains("NewGameBtn/lbText = 새 게임", game.Play("wait 3", "show"));
	}

	[Fact]
	public void ALockedCharacterShowsTheNoticeAndAnUnlockedOneIsSelected() {
		GameRun game = new GameRun();
		string screen = game.Play("wait 3", "click Character_daisy_1", "show");
		// With no exp_point saved, the daisy character is locked. The notice appears, the start
		// pack stays the first character's Log x2, and CharacterIndex stays 0.
		Assert.Contains("DefaultComfirmPanalManager/objTargetPanal/lbText = This survivor has not joined you yet.", screen);
		Assert.Contains("lbStartPack = Log x2", screen);
		Assert.Equal(0, game.Pref("CharacterIndex"));

		game.SetPref("exp_point", 10);
		screen = game.Play("wait 3", "click Character_daisy_1", "show");
		Assert.DoesNotContain("DefaultComfirmPanalManager", screen);
		// The doubled backslash matches a literal backslash-n, so the game prints multi-line
		// labels with escaped line breaks.
		Assert.Contains("lbStartPack = Berry x5\\nHerb x3", screen);
		Assert.Equal(1, game.Pref("CharacterIndex"));
	}

	[Fact]
	public void NewGameStartsInTheCampWithFullBarsAndTheStartPackSaved() {
		GameRun game = new GameRun();
		game.SetPref("exp_point", 10);
		string screen = game.Play("wait 3", "click Character_daisy_1", "click NewGameBtn", "wait 2", "show");
		// Daisy's bars, 90 HP and 110 hunger, differ from the menu's 100/100. They come from the
		// chosen character, not from a default.
		Assert.Contains("HpBarUI/lbValue = 90/90", screen);
		Assert.Contains("HungerBarUI/lbValue = 110/110", screen);
		Assert.Contains("DayUI/lbDayTime = 2/12", screen);
		Assert.Contains("SeasonUI/lbDayCount = Days Survived 1", screen);
		Assert.DoesNotContain("MenuPanalManager/objTargetPanal", screen);
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText", screen);
		Assert.Equal(0, game.Pref("NewGame"));
		// The start pack Berry x5 and Herb x3 is saved at once as berry 5 and herb 3.
		Assert.Equal(5, game.Pref("berry"));
		Assert.Equal(3, game.Pref("herb"));
		Assert.Equal(1, game.Pref("able_tutorial"));
	}

	[Fact]
	public void NewGameOverASavedRunAsksFirstCancelKeepsItOkStartsOverWithoutTheTutorial() {
		GameRun game = new GameRun();
		// This first launch leaves a saved run behind, so on the next launch New Game asks before
		// resetting.
		game.Play("wait 3", "click NewGameBtn", "wait 1");
		game.SetPref("current_survival_day", 5);
		game.SetPref("berry", 9);
		string screen = game.Play("wait 3", "click NewGameBtn", "show", "click ResetConfirmPanalManager.Cancel", "show");
		Assert.Contains("ResetConfirmPanalManager/objTargetPanal/lbText = Start over? Your current progress will be lost.", screen);
		// LastIndexOf("> show") narrows the check to the second snapshot, the one taken after
		// Cancel.
		Assert.Contains("ContinueBtn/lbText = Continue", screen.Substring(screen.LastIndexOf("> show")));
		Assert.Equal(9, game.Pref("berry"));

		// After Ok, the berry stack is the start pack's 3, not the 9 saved before. Eating one
		// through Use leaves berry 2 saved.
		screen = game.Play("wait 3", "click NewGameBtn", "click ResetConfirmPanalManager.Ok", "wait 2", "click BackpackBtn", "show", "click StoredItem_berry_3", "click ItemEatPanalManager.Use");
		Assert.Contains("SeasonUI/lbDayCount = Days Survived 1", screen);
		Assert.DoesNotContain("ConversationPanalManager", screen);
		Assert.Contains("StoredItem_berry_3/lbCount = 3", screen);
		Assert.Contains("StoredItem_log_0/lbCount = 2", screen);
		Assert.Equal(2, game.Pref("berry"));
	}

	[Fact]
	public void ANewGameOverARunStartedInTheSameSessionKeepsTheHerosDamage() {
		GameRun game = new GameRun();
		game.SetPref("exp_point", 10);
		game.SetPref("able_tutorial", 1);
		string screen = game.Play("wait 3", "click Character_daisy_1", "click NewGameBtn", "wait 2", "click RobbyToMenuBtn", "wait 1",
			"click NewGameBtn", "click ResetConfirmPanalManager.Ok", "wait 2", "click CharacterInfoBtn", "wait 1", "show");
		// The damage range expected on the second new game is 3.0 - 6.0, even though the first run
		// started in the same process.
		Assert.Contains("CharacterInfoPanalManager/objTargetPanal/lbDmg = 3.0 - 6.0", screen);
	}

	[Fact]
	public void ContinueBringsTheSavedRunBack() {
		GameRun game = new GameRun();
		game.Play("wait 3", "click NewGameBtn", "wait 1");
		game.SetPref("current_survival_day", 5);
		game.SetPref("workbench_level", 2);
		game.SetPref("Character_Hp", 42f);
		// Continue loads the values written after the first run. The saved float 42 shows against
		// a max of 100.
		string screen = game.Play("wait 3", "click ContinueBtn", "click BackpackBtn", "show");
		Assert.Contains("SeasonUI/lbDayCount = Days Survived 5", screen);
		Assert.Contains("WorkBenchShortcutBtn/lbText = lv 2\\nWorkbench", screen);
		Assert.Contains("HpBarUI/lbValue = 42/100", screen);
		Assert.Contains("StoredItem_berry_0/lbCount = 3", screen);
		Assert.DoesNotContain("MenuPanalManager/objTargetPanal", screen);
	}

	[Fact]
	public void TheCampGoesBackToTheMenuWithTheRunSaved() {
		GameRun game = new GameRun();
		string screen = game.Play("wait 3", "click NewGameBtn", "wait 1", "click SleepBtn", "wait 5", "click RobbyToMenuBtn", "show");
		Assert.Contains("MenuPanalManager/objTargetPanal", screen);
		Assert.Contains("ContinueBtn/lbText = Continue", screen);
		// After a sleep and five seconds in camp, returning to the menu saves hunger as 98.
		Assert.Equal(98, game.Pref("Character_Hunger"));
	}

	[Fact]
	public void EscapeAsksAndOkSavesAndEndsTheRun() {
		GameRun game = new GameRun();
		string screen = game.Play("wait 3", "click NewGameBtn", "wait 1", "click SleepBtn", "wait 5", "key Escape", "show", "click ExitConfirmPanalManager.Ok", "show");
		Assert.Contains("ExitConfirmPanalManager/objTargetPanal/lbText = Your progress will be saved. Quit the game?", screen);
		// Ok ends the process, so the final show is never echoed. GameRun.Play wrote the game's
		// error output to stderr.txt, and it must be empty.
		Assert.EndsWith("> click ExitConfirmPanalManager.Ok", screen.TrimEnd());
		Assert.Equal("", game.SaveFile("stderr.txt"));
		Assert.Equal(98, game.Pref("Character_Hunger"));
	}
}
