/*
 * Plays the camp crafting stations through the real game and checks what each one prints and
 * saves. Each test builds a saved camp with Camp, resumes it with Continue, and reads the text
 * printed by each "show" command. It then reads item counts and levels back through Pref, and
 * equipment through SaveFile. The workbench and cooking pot tests cover a success and three
 * refusals each: a locked recipe, short materials and a full bag. The campfire tests cover burning
 * fuel, burning down over a round, and too little fuel.
 */
using System.Linq;
using Xunit;

/// <summary>Workbench, cooking pot and campfire, played through the start.</summary>
public class CraftTests {
	/// <summary>
	/// Confirm button clicked after choosing a recipe; every attempt, whether it succeeds or is
	/// refused, goes through it.
	/// </summary>
	const string Make = "click MixedItemConfirmPanalManager.Make";

	/// <summary>A camp saved by a new game (tutorial off), with these item counts set before the Continue.</summary>
	static GameRun Camp(params object[] items) {
		GameRun game = new GameRun();
		// Set before the first Play, while the item counts below are written only after the new
		// game has saved, so the later Continue loads them.
		game.SetPref("able_tutorial", 1);
		game.Play("wait 3", "click NewGameBtn", "wait 3");
		// Reads the arguments as name/count pairs: ("grass", 10, "fur", 2) sets grass to 10 at i =
		// 0 and fur to 2 at i = 2; an odd count makes items[i + 1] throw IndexOutOfRangeException.
		for (int i = 0; i < items.Length; i += 2)
			game.SetPref((string)items[i], items[i + 1]);
		return game;
	}

	/// <summary>Continues the camp, plays the commands and returns what each show printed.</summary>
	static string[] Continue(GameRun game, params string[] commands) {
		// Every script starts by waiting, pressing Continue and waiting again, so the saved camp
		// is loaded before the caller's commands run.
		string output = game.Play(new[] { "wait 3", "click ContinueBtn", "wait 3" }.Concat(commands).ToArray());
		// Splitting on the echoed "> show" and dropping the first piece makes shows[k] the text
		// from the k-th show up to the next one; for "a > show b > show c" this gives [" b", "
		// c"].
		return output.Split("> show").Skip(1).ToArray();
	}

	[Fact]
	public void WorkbenchMakesItemsAndUpgradesItselfAndTheBackpack() {
		// The final pref check expects log, stone, fur and grass at 0, so these counts must match
		// what the four makes spend.
		GameRun game = Camp("grass", 10, "fur", 2, "log", 4, "stone", 3, "branch", 3);
		// The four shows come after the workbench upgrade, after the backpack upgrade, after rope
		// then helmet, and after leaving the bench.
		string[] shows = Continue(game, "click WorkBenchShortcutBtn", "wait 1",
			"click CombinedItem_Workbench_3", Make, "wait 0.5", "show",
			"click CombinedItem_Backpack_0", Make, "wait 0.5", "show",
			"click CombinedItem_rope_19", Make, "wait 0.5", "click CombinedItem_tier0_helmet_7", Make, "wait 0.5", "show",
			"click WorkbenchOutBtn", "wait 1", "show");
		Assert.Contains("WorkBenchShortcutBtn/lbText = lv 1\\nWorkbench", shows[0]);
		Assert.Contains("CombinedItem_Workbench_4/lbCount = lv 2", shows[0]);
		Assert.Contains("BackpackBtn/lbText = lv 1\\nBackpack", shows[1]);
		Assert.Contains("lbBackpackCnt = 4/14", shows[1]);
		Assert.Contains("Message/objLabel = Made a Wooden Helmet.", shows[2]);
		// Leaving through WorkbenchOutBtn must close the panel, so its target panel is absent from
		// the last print.
		Assert.DoesNotContain("WorkBenchPanalManager/objTargetPanal", shows[3]);
		// Select maps the keys in order and Assert.Equal compares position by position, so both
		// arrays must stay aligned when one is edited.
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 1, 1 }, new[] { "workbench_level", "backpack_level", "log", "stone", "fur", "grass", "branch", "rope" }.Select(game.Pref));
		// The helmet is kept in equipment.xml, not as a counted pref.
		Assert.Contains("name=\"tier0_helmet\"", game.SaveFile("equipment.xml"));
	}

	[Fact]
	public void WorkbenchRefusesALockedRecipeShortMaterialsAndAFullBagAndSpendsNothing() {
		// Ten stacks fill the level-0 backpack (the start pack's berry and bandage with these); no branch for the hat.
		GameRun game = Camp("grass", 3, "log", 2, "branch", 0, "stone", 1, "fur", 1, "herb", 1, "meat", 1, "small_meat", 1, "wheat", 1);
		// Tried in order: a recipe above the bench level, the hat without branch, then rope into a
		// bag with no free stack.
		string[] shows = Continue(game, "click WorkBenchShortcutBtn", "wait 1",
			"click CombinedItem_boards_21", Make, "wait 0.5", "show",
			"click CombinedItem_tier0_helmet_7", Make, "wait 0.5", "show",
			"click CombinedItem_rope_19", Make, "wait 0.5", "show");
		Assert.Contains("Message/objLabel = Your workbench level is too low.", shows[0]);
		// A refused recipe still shows its requirements: the level line in grid 0 and the Log
		// material in grid 1.
		Assert.Contains("tfBluePrintGrid_0/lbCount = lv 1", shows[0]);
		Assert.Contains("tfBluePrintGrid_1/lbName = Log", shows[0]);
		Assert.Contains("Message/objLabel = Not enough materials.", shows[1]);
		Assert.Contains("Message/objLabel = Your backpack is full.", shows[2]);
		// Grass and log keep the counts set in Camp, and boards, rope and the bench level stay 0,
		// so no refusal spends anything.
		Assert.Equal(new[] { 3, 2, 0, 0, 0 }, new[] { "grass", "log", "boards", "rope", "workbench_level" }.Select(game.Pref));
		Assert.DoesNotContain("tier0_helmet", game.SaveFile("equipment.xml"));
	}

	[Fact]
	public void CookingPotCooksFoodAndUpgrades() {
		// Enough for one roast and one pot upgrade; the final check expects stone, log and
		// small_meat all spent to 0.
		GameRun game = Camp("stone", 4, "log", 2, "small_meat", 1);
		string[] shows = Continue(game, "click CookingTableShortcutBtn", "wait 1",
			"click CombinedItem_baked_small_meat_3", Make, "wait 0.5", "show",
			"click CombinedItem_CookingPot_0", Make, "wait 0.5", "click CookpotOutBtn", "wait 1", "show");
		Assert.Contains("Message/objLabel = Made a Roasted Small Meat.", shows[0]);
		Assert.Contains("CookingTableShortcutBtn/lbText = lv 1\\nCooking Pot", shows[1]);
		Assert.DoesNotContain("CookingPanalManager/objTargetPanal", shows[1]);
		// The roast adds a baked_small_meat count, and the pot reaches level 1.
		Assert.Equal(new[] { 1, 1, 0, 0, 0 }, new[] { "cookingpot_level", "baked_small_meat", "small_meat", "stone", "log" }.Select(game.Pref));
	}

	[Fact]
	public void CookingPotRefusesALockedRecipeShortFoodAndAFullBagButStacksFood() {
		// With the start pack's berry, bandage, grass, log and branch these make ten stacks: a full bag.
		GameRun game = Camp("berry", 3, "wheat", 2, "small_meat", 1, "meat", 1, "baked_meat", 1, "herb", 1);
		// Opens the pot through CookingTableBtn, not the shortcut used in the previous test.
		string[] shows = Continue(game, "click CookingTableBtn", "wait 1",
			"click CombinedItem_berry_pie_10", Make, "wait 0.5", "show",
			"click CombinedItem_baked_red_mushroom_5", Make, "wait 0.5", "show",
			"click CombinedItem_baked_small_meat_3", Make, "wait 0.5", "show",
			"click CombinedItem_baked_meat_4", Make, "wait 0.5", "show");
		Assert.Contains("Message/objLabel = Your cooking pot level is too low.", shows[0]);
		Assert.Contains("tfBluePrintGrid_0/lbCount = lv 1", shows[0]);
		Assert.Contains("tfBluePrintGrid_2/lbName = Wheat", shows[0]);
		Assert.Contains("Message/objLabel = Not enough materials.", shows[1]);
		// Roasting small meat would need a new stack, and the bag has none free.
		Assert.Contains("Message/objLabel = Your backpack is full.", shows[2]);
		// Roasting meat succeeds in the same full bag because baked_meat already has a stack: it
		// goes from 1 to 2, and meat from 1 to 0.
		Assert.Contains("Message/objLabel = Made a Roasted Meat.", shows[3]);
		// Berry, wheat and small_meat keep their set counts, so none of the refusals spends
		// anything.
		Assert.Equal(new[] { 3, 2, 1, 0, 0, 2 }, new[] { "berry", "wheat", "small_meat", "baked_small_meat", "meat", "baked_meat" }.Select(game.Pref));
	}

	[Fact]
	public void CampfireBurnsFuelAndBurnsDownEachRound() {
		GameRun game = Camp("fur", 1);
		// Slot 3 is checked to show a count of 1 before it is clicked, and sleeping ends the
		// round.
		string[] shows = Continue(game, "click CampfireBtn", "wait 1", "show",
			"click tfSourceItemRoot_3", "wait 1", "show", "click SleepBtn", "wait 5", "show");
		Assert.Contains("tfSourceItemRoot_3/lbCount = 1", shows[0]);
		// Burning sets the fire to 8 and closes the campfire panel.
		Assert.Contains("CampfireBtn/tfLabel = t 8", shows[1]);
		Assert.DoesNotContain("CampfirePanalManager/objTargetPanal", shows[1]);
		// One sleep takes one off the fire's time: 8 becomes 7.
		Assert.Contains("CampfireBtn/tfLabel = t 7", shows[2]);
		// The fur is used up, and the lowered time is saved as campfire_time.
		Assert.Equal(new[] { 0, 7 }, new[] { "fur", "campfire_time" }.Select(game.Pref));
	}

	[Fact]
	public void CampfireWithTooLittleFuelSaysSoAndSpendsNothing() {
		GameRun game = Camp("grass", 1);
		// A single grass in slot 0 is too little to burn.
		string[] shows = Continue(game, "click CampfireBtn", "wait 1", "click tfSourceItemRoot_0", "wait 0.5", "show");
		Assert.Contains("Message/objLabel = Not enough grass.", shows[0]);
		// After the refusal the campfire panel stays open, and grass stays 1 with the fire at 0.
		Assert.Contains("CampfirePanalManager/objTargetPanal", shows[0]);
		Assert.Equal(new[] { 1, 0 }, new[] { "grass", "campfire_time" }.Select(game.Pref));
	}
}
