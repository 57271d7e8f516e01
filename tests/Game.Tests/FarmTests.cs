/*
 * Plays the farm screen and checks the tool buttons, building, planting, harvesting, upgrades and
 * removal against the saved prefs and tools.xml. Saved plays a new game, sets item counts and then
 * overwrites tools.xml with XML built by Tool, so each test controls the tools and their planted
 * slots exactly. Scripts are newline-joined command strings, turned into arguments by Lines.
 * Screens are split on echoed commands, and results are read back through Pref and SaveFile.
 */
using System;
using System.IO;
using Xunit;

/// <summary>The farm: going there, building, planting and harvesting, upgrading and removing tools.</summary>
public class FarmTests {
	/// <summary>
	/// Kept as newline-joined text so scripts can be built by concatenation with "\n" before Lines
	/// splits them.
	/// </summary>
	const string NewGame = "wait 3\nclick NewGameBtn\nwait 3";
	/// <summary>
	/// Resumes the save and goes straight to the farm.
	/// </summary>
	const string Continue = "wait 3\nclick ContinueBtn\nwait 3\nclick FarmBtn\nwait 3";

	/// <summary>A new game is played (tutorial off), then the save gets these items and tools, as a later run would find it.</summary>
	static GameRun Saved(string tools, params (string item, int count)[] items) {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		game.Play(NewGame);
		foreach (var (item, count) in items)
			game.SetPref(item, count);
		// Replaces whatever tools.xml the new game saved, so only the tools passed in exist.
		File.WriteAllText(Path.Combine(game.dir, "tools.xml"), "<tools>" + tools + "</tools>");
		return game;
	}

	/// <summary>
	/// Builds one tool with a single slot 0. Lock is derived from turn: turn -1 gives an empty,
	/// unlocked slot, and turn 0 or more gives a locked one. Interpolating the bool writes "True"
	/// or "False". The harvest text is inserted as raw extra attributes.
	/// </summary>
	static string Tool(string type, int index, int turn, string item = "NONE", int tier = 0, string harvest = "") {
		return $"<tool type=\"{type}\" index=\"{index}\" tier=\"{tier}\"><planted slot=\"0\" lock=\"{turn >= 0}\" turn=\"{turn}\" item=\"{item}\" {harvest}/></tool>";
	}

	static string[] Lines(string script) {
		// A trailing "\n" would add an empty final command.
		return script.Split('\n');
	}

	[Fact]
	public void GoingToTheFarmShowsTheToolButtonsAndPassesNoTime() {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		string screen = game.Play(Lines(NewGame + "\nclick FarmBtn\nwait 3\nshow\nclick HomeBtn\nwait 3\nshow"));
		// parts[0] is the farm screen and parts[1] the home screen after HomeBtn.
		string[] parts = screen.Split("> click HomeBtn");
		Assert.Contains("ToolMenuPanalManager/objToolBtnArr3/lbTurn", parts[0]);
		// Going to the farm and back leaves the day at 2/12.
		Assert.Contains("DayUI/lbDayTime = 2/12", parts[0]);
		Assert.DoesNotContain("objToolBtnArr", parts[1]);
		Assert.Contains("DayUI/lbDayTime = 2/12", parts[1]);
	}

	[Fact]
	public void BuildingSpendsTheMaterialsAndOkStaysOffWhileOneIsShort() {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		// The start pack holds log 2, grass 3, branch 3 and no stone: a farm plot (stone 2) is short, a drying rack (branch 3, log 2) is not.
		string screen = game.Play(Lines(NewGame + "\nclick FarmBtn\nwait 3\nclick objToolBtnArr0\nclick objToolMenuBtnArr3\nshow\nclick ToolMenuPopPanalManager.Ok\n"
			+ "click ToolMeunPopOutBtn\nclick objToolMenuBtnArr2\nclick ToolMenuPopPanalManager.Ok\nclick objToolBtnArr1\nclick ToolMenuOutBtn\nshow"));
		Assert.Contains("grid_1/lbName = Stone", screen);
		Assert.Contains("not clickable (collider off): ToolMenuPopPanalManager.Ok", screen);
		// Only the panel list from the last printout is checked; if "panels:" is absent,
		// LastIndexOf gives -1 and Substring throws.
		Assert.DoesNotContain("ToolMenuPanalManager/objTargetPanal", screen.Substring(screen.LastIndexOf("panels:")));
		Assert.Contains("<tool type=\"DRYING_RACK\" index=\"0\" tier=\"0\">", game.SaveFile("tools.xml"));
		// The refused farm plot leaves no FARM tool in the save.
		Assert.DoesNotContain("FARM", game.SaveFile("tools.xml"));
		Assert.Equal(0, game.Pref("branch"));
		Assert.Equal(0, game.Pref("log"));
		// Grass keeps its start-pack 3 because the rack uses none.
		Assert.Equal(3, game.Pref("grass"));
		// Building the rack counts once in its own counter and once in the overall farm counter.
		Assert.Equal(1, game.Pref("DryingLackMadeCnt"));
		Assert.Equal(1, game.Pref("FarmObjectsMadeCnt"));
	}

	[Fact]
	public void PlantingSpendsTheSeedsGrowsInSleepAndReadyToolsGiveTheirCrops() {
		// Three tools: an empty farm plot, a trap ready with one rat, and a beehive ready with
		// honey.
		GameRun game = Saved(Tool("FARM", 0, -1) + Tool("TRAP", 1, 0, "MEAT", 0, "harvest=\"RAT\" harvestCount=\"1\"") + Tool("BEEHIVE", 2, 0, "HONEY"), ("potato", 3));
		string screen = game.Play(Lines(Continue + "\nclick objToolBtnArr0\nclick objToolMenuBtnArr1\nclick grid_1\nclick ToolMenuPopPanalManager.Ok\n"
			+ "click objToolBtnArr1\nclick objToolMenuBtnArr1\nclick ToolMenuPopPanalManager.Ok\nclick objToolBtnArr2\nclick objToolMenuBtnArr1\nclick ToolMenuPopPanalManager.Ok\n"
			+ "click BackpackBtn\nwait 1\nshow"));
		Assert.Matches("StoredItem_rat_\\d+/lbCount = 1", screen);
		// The honey harvest may be 1 or 2, and the trailing newline stops the match at a longer
		// count.
		Assert.Matches("StoredItem_honey_\\d+/lbCount = [12]\n", screen);
		// Planting spends two of the three potatoes.
		Assert.Equal(1, game.Pref("potato"));
		string tools = game.SaveFile("tools.xml");
		Assert.Contains("<planted slot=\"0\" lock=\"true\" turn=\"5\" item=\"POTATO\"", tools);
		// The trap's slot is emptied and unlocked after its harvest.
		Assert.Contains("<planted slot=\"0\" lock=\"false\" turn=\"-1\" item=\"NONE\" />", tools);
		// The beehive restarts at turn 6 with honey still set.
		Assert.Contains("<planted slot=\"0\" lock=\"true\" turn=\"6\" item=\"HONEY\" />", tools);

		game.Play("wait 3", "click ContinueBtn", "wait 3", "click SleepBtn", "wait 5");
		// One sleep takes the potato from turn 5 to 4.
		Assert.Contains("turn=\"4\" item=\"POTATO\"", game.SaveFile("tools.xml"));
	}

	[Fact]
	public void AFullSlotShortSeedsAGrowingSlotAndAFullBagAreRefused() {
		// With the start pack's five kinds, five more fill the level-0 backpack (10).
		GameRun game = Saved(Tool("FARM", 0, 3, "POTATO") + Tool("FARM", 1, -1) + Tool("TRAP", 2, 0, "MEAT", 0, "harvest=\"RAT\" harvestCount=\"1\""),
			("corn", 1), ("stone", 1), ("bone", 1), ("rope", 1), ("boards", 1));
		// Each refusal is followed by Ok and the two out buttons, so the next tool opens from the
		// farm screen.
		string screen = game.Play(Lines(Continue + "\nclick objToolBtnArr0\nclick objToolMenuBtnArr1\nclick ToolMenuPopPanalManager.Ok\nclick grid_0\nshow\n"
			+ "click DefaultComfirmPanalManager.Ok\nclick ToolMeunPopOutBtn\nclick ToolMenuOutBtn\n"
			+ "click objToolBtnArr1\nclick objToolMenuBtnArr1\nclick grid_2\nshow\nclick DefaultComfirmPanalManager.Ok\nclick ToolMeunPopOutBtn\nclick ToolMenuOutBtn\n"
			+ "click objToolBtnArr2\nclick objToolMenuBtnArr1\nclick ToolMenuPopPanalManager.Ok\nshow"));
		// parts[0] to parts[3] are the four shows: before the first show, then after the full
		// slot, the short seeds and the full bag.
		string[] parts = screen.Split("> show");
		Assert.Contains("not clickable (collider off): ToolMenuPopPanalManager.Ok", parts[0]);
		Assert.Contains("DefaultComfirmPanalManager/objTargetPanal/lbText = There is no empty slot.", parts[1]);
		Assert.Contains("DefaultComfirmPanalManager/objTargetPanal/lbText = Not enough materials.", parts[2]);
		Assert.Contains("Message/objLabel = Your backpack is full.", parts[3]);
		// Corn stays 1, and both saved slots keep their turns.
		Assert.Equal(1, game.Pref("corn"));
		string tools = game.SaveFile("tools.xml");
		Assert.Contains("turn=\"3\" item=\"POTATO\"", tools);
		Assert.Contains("turn=\"0\" item=\"MEAT\"", tools);
	}

	[Fact]
	public void UpgradingSpendsItsCostUntilTheLastTiers() {
		// A tier 1 plot with two stone blocks and three boards on hand.
		GameRun game = Saved(Tool("FARM", 0, 3, "POTATO", 1), ("stone_block", 2), ("boards", 3));
		string screen = game.Play(Lines(Continue + "\nclick objToolBtnArr0\nclick objToolMenuBtnArr0\nshow\nclick ToolMenuPopPanalManager.Ok\n"
			+ "click objToolBtnArr0\nclick objToolMenuBtnArr0\nshow"));
		string[] parts = screen.Split("> show");
		Assert.Contains("grid_0/lbName = Stone Block", parts[1]);
		Assert.Contains("lbOk = Upgrade", parts[1]);
		// At tier 2 of four cost steps the upgrade entry is off: no popup opens.
		Assert.DoesNotContain("lbOk = Upgrade", parts[2]);
		// One upgrade takes the tier from 1 to 2, spending both stone blocks and two boards.
		Assert.Contains("<tool type=\"FARM\" index=\"0\" tier=\"2\">", game.SaveFile("tools.xml"));
		Assert.Equal(0, game.Pref("stone_block"));
		Assert.Equal(1, game.Pref("boards"));
	}

	[Fact]
	public void ClearingASlotAndRemovingAToolAskFirstAndFollowInTheSave() {
		GameRun game = Saved(Tool("FARM", 0, 3, "POTATO") + Tool("TRAP", 1, -1));
		string screen = game.Play(Lines(Continue + "\nclick objToolBtnArr0\nclick objToolMenuBtnArr1\nclick tfSingleSlot\nshow\nclick YesOrNoConfirmPanalManager.Ok\n"
			+ "click ToolMeunPopOutBtn\nclick ToolMenuOutBtn\nclick objToolBtnArr1\nclick objToolMenuBtnArr2\nshow\nclick YesOrNoConfirmPanalManager.Ok"));
		string[] parts = screen.Split("> show");
		// Clearing a slot asks with the Remove Crop title, and removing a tool asks with the
		// tool's name.
		Assert.Contains("YesOrNoConfirmPanalManager/objTargetPanal/lbTextTitle = Remove Crop", parts[1]);
		Assert.Contains("YesOrNoConfirmPanalManager/objTargetPanal/lbText = Trap", parts[2]);
		string tools = game.SaveFile("tools.xml");
		// Carriage returns are stripped so this two-line match holds whichever line ending the
		// writer used.
		Assert.Contains("<tool type=\"FARM\" index=\"0\" tier=\"0\">\n    <planted slot=\"0\" lock=\"false\" turn=\"-1\" item=\"NONE\" />", tools.Replace("\r", ""));
		Assert.DoesNotContain("TRAP", tools);
	}
}
