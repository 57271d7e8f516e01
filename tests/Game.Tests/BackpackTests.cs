/*
 * Plays scripted sessions through GameRun and checks the backpack and equipment by the screen text
 * Play returns, by prefs read with Pref and by save files read with SaveFile. Most tests first
 * call Saved, which starts a new game and only then writes equipment.xml and the given prefs. The
 * following Continue run therefore loads that state, and Continue opens the backpack before the
 * test's own commands. The covered paths are the item count and category panels, eating, equipping
 * with swaps, deleting, killing a held animal, repair and upgrade.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The backpack and equipment, played through the start.</summary>
public class BackpackTests {
	/// <summary>
	/// Path prefix of the backpack's item grid in the screen text. Tests append an item button name
	/// such as StoredItem_bone_5 and a label, so each assertion matches one line.
	/// </summary>
	const string Grid = "ItemPanalManager/objTargetPanal/tfStoredItemGridHolder/ScrollView/tfStoredItemGrid/";
	/// <summary>
	/// Save content with two unworn helmets (slot -1): native_id 11 at condition 5 and native_id 12
	/// at condition 30. The tests tap them as StoredItem_tier0_helmet_0 and
	/// StoredItem_tier1_helmet_1.
	/// </summary>
	const string Helmets = "<equipments><equipment name=\"tier0_helmet\" native_id=\"11\" condition=\"5\" slot=\"-1\"/>"
		+ "<equipment name=\"tier1_helmet\" native_id=\"12\" condition=\"30\" slot=\"-1\"/></equipments>";

	/// <summary>A new game (Alice's start pack, tutorial off), then its continue with the given equipment save, backpack open.</summary>
	static GameRun Saved(string equipment, params (string key, object value)[] prefs) {
		// The first Play only creates the game. The equipment file and the prefs are written after
		// it, so they take effect only in the Continue run that follows. The prefs are
		// object-typed so that a float such as Character_Hp 50f can be passed.
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		game.Play("wait 3", "click NewGameBtn", "wait 3");
		File.WriteAllText(Path.Combine(game.dir, "equipment.xml"), equipment);
		foreach (var (key, value) in prefs)
			game.SetPref(key, value);
		return game;
	}

	static string Continue(GameRun game, params string[] commands) {
		// The five leading commands continue the save and open the backpack, so every command the
		// caller passes runs with the backpack already open.
		return game.Play(new[] { "wait 3", "click ContinueBtn", "wait 3", "click BackpackBtn", "wait 1" }.Concat(commands).ToArray());
	}

	[Fact]
	public void BackpackStaysShutDuringABattle() {
		// Under seed 30 the first forest round after entering is a battle.
		GameRun game = new GameRun { seed = 30 };
		game.SetPref("able_tutorial", 1);
		// The two GoToForestBtn clicks and NextBtn bring the battle up before BackpackBtn is
		// tried. The final show captures the state after that refused click.
		string screen = game.Play("wait 3", "click NewGameBtn", "wait 3", "click OpenMapBtn", "click GoToForestBtn", "click GoToForestBtn", "wait 3",
			"click NextBtn", "wait 3", "click BackpackBtn", "wait 1", "show");
		Assert.Contains("not clickable (collider off): BackpackBtn", screen);
		// The trailing comma matches the panel's own entry and not its label lines, which continue
		// the same path with a slash.
		Assert.Contains("FightPanalManager/objTargetPanal,", screen);
		Assert.DoesNotContain("ItemPanalManager/objTargetPanal,", screen);
	}

	[Fact]
	public void BackpackShowsTheStartPackAndATapOpensThePanelOfItsCategory() {
		GameRun game = new GameRun();
		game.SetPref("able_tutorial", 1);
		// A plain new game with no save written. Tapping the berry stack must open the eat panel,
		// since the berry is food.
		string screen = game.Play("wait 3", "click NewGameBtn", "wait 3", "click BackpackBtn", "wait 1", "show", "click StoredItem_berry_3", "show");
		Assert.Contains(Grid + "StoredItem_berry_3/lbCount = 3", screen);
		// The start pack fills five of the ten backpack places.
		Assert.Contains("ItemPanalManager/objTargetPanal/lbBackpackCnt = 5/10", screen);
		Assert.Contains("ItemPanalManager/objTargetPanal/lbName = Berry", screen);
		Assert.Contains("tfInfoItemsRoot_1/lbValue = +5", screen);
		Assert.Contains("ItemEatPanalManager/objTargetPanal,", screen);

		// Continued: the count is of the buttons built from the save; a material opens its own box.
		screen = game.Play("wait 3", "click ContinueBtn", "wait 3", "click BackpackBtn", "wait 1", "click StoredItem_log_3", "show");
		Assert.Contains("ItemPanalManager/objTargetPanal/lbBackpackCnt = 5/10", screen);
		Assert.Contains("ItemMaterialPanalManager/objTargetPanal,", screen);
		Assert.DoesNotContain("ItemEatPanalManager/objTargetPanal,", screen);
	}

	[Fact]
	public void EatingChangesTheBarsGrantsOrCuresBuffsAndSaves() {
		// HP and hunger start at 50 so the rises can be seen. After the bandage, the potion and
		// one berry, the asserts expect HP 67 and hunger 55, and the berry stack down from the
		// start pack's 3 to 2.
		GameRun game = Saved("<equipments/>", ("vital_potion", 1), ("Character_Hunger", 50), ("Character_Hp", 50f));
		// Bleeding with 3 turns is written before Continue so that one of the uses can be seen to
		// cure it.
		File.WriteAllText(Path.Combine(game.dir, "buff.xml"), "<buffs><buff kind=\"BUFF_HP_DOWN_BLEEDING\" count=\"3\"/></buffs>");
		string screen = Continue(game, "click StoredItem_bandage_2", "click ItemEatPanalManager.Use",
			"click StoredItem_vital_potion_1", "click ItemEatPanalManager.Use", "click StoredItem_berry_0", "click ItemEatPanalManager.Use", "wait 1", "show");
		Assert.Contains("HpBarUI/lbValue = 67/100", screen);
		Assert.Contains("HungerBarUI/lbValue = 55/100", screen);
		Assert.Equal(0, game.Pref("bandage"));
		Assert.Equal(2, game.Pref("berry"));
		Assert.Equal(55, game.Pref("Character_Hunger"));
		string buffs = game.SaveFile("buff.xml");
		Assert.DoesNotContain("BLEEDING", buffs);
		// The file starts with bleeding only, so the attack-up buff with 12 turns must come from
		// one of the three uses.
		Assert.Contains("kind=\"BUFF_DMG_UP\" count=\"12\"", buffs);
	}

	[Fact]
	public void EquippingAnOccupiedSlotSwapsAndUnequippingTakesTheStatsOff() {
		GameRun game = Saved(Helmets);
		// Equipping tier1 while tier0 is worn must swap them. The save then has tier0 back at slot
		// -1 and tier1 at slot 1.
		string screen = Continue(game, "click StoredItem_tier0_helmet_0", "click ItemEquipPanalManager.Equip",
			"click StoredItem_tier1_helmet_1", "click ItemEquipPanalManager.Equip", "click CharacterInfoBtn", "wait 1", "show");
		// Defence is 2.0 here and 1.0 after the unequip below, so the worn tier1 helmet adds 1.0
		// defence. Mental max goes from 100 to 105, so it adds 5 mental.
		Assert.Contains("CharacterInfoPanalManager/objTargetPanal/lbDf = 2.0", screen);
		Assert.Contains("MentalBarUI/lbValue = 100/105", screen);
		string xml = game.SaveFile("equipment.xml");
		Assert.Contains("native_id=\"11\" condition=\"5\" slot=\"-1\"", xml);
		Assert.Contains("native_id=\"12\" condition=\"30\" slot=\"1\"", xml);

		// Equip on the piece that is already worn takes it off. This Continue reloads the save
		// that the first run left.
		screen = Continue(game, "click StoredItem_tier1_helmet_1", "click ItemEquipPanalManager.Equip", "click CharacterInfoBtn", "wait 1", "show");
		Assert.Contains("CharacterInfoPanalManager/objTargetPanal/lbDf = 1.0", screen);
		Assert.Contains("MentalBarUI/lbValue = 100/100", screen);
		Assert.Contains("native_id=\"12\" condition=\"30\" slot=\"-1\"", game.SaveFile("equipment.xml"));
	}

	[Fact]
	public void DeletingAfterTheConfirmRemovesWornEquipmentAndAStack() {
		// The Replace matches only the second entry, whose slot attribute is followed by the
		// closing equipments tag. The tier1 helmet therefore starts worn in slot 1.
		GameRun game = Saved(Helmets.Replace("slot=\"-1\"/></", "slot=\"1\"/></"));
		// The first show is taken while the confirm box for the worn helmet is open, so its title
		// can be read. The log stack is then deleted the same way, from the material panel.
		string screen = Continue(game, "click StoredItem_tier1_helmet_1", "click ItemEquipPanalManager.Delete", "show",
			"click ItemConfirmPanalManager.Delete", "click StoredItem_log_5", "click ItemMaterialPanalManager.Delete",
			"click ItemConfirmPanalManager.Delete", "wait 1", "show", "click BackpackOutBtn", "click CharacterInfoBtn", "wait 1", "show");
		Assert.Contains("ItemConfirmPanalManager/objTargetPanal/lbTitle = Stone Helmet", screen);
		Assert.Contains("ItemPanalManager/objTargetPanal/lbBackpackCnt = 5/10", screen);
		// Defence back at 1.0 shows that the deleted helmet's stats left with it.
		Assert.Contains("CharacterInfoPanalManager/objTargetPanal/lbDf = 1.0", screen);
		Assert.DoesNotContain("tier1_helmet", game.SaveFile("equipment.xml"));
		Assert.Equal(0, game.Pref("log"));
	}

	[Fact]
	public void KillingARatGivesItsMaterials() {
		GameRun game = Saved("<equipments/>", ("rat", 1));
		// The seed is set after Saved's first run, so it governs the Continue run where the kill
		// happens. Under it the kill is expected to give 2 bones.
		game.seed = 2;
		// The rat's button must disappear, and the bones land in a bone button.
		string screen = Continue(game, "click StoredItem_rat_5", "click LivingThingsPanalManager.Kill", "wait 0.5", "show");
		Assert.Contains("Message/objLabel = Got 2 Bones.", screen);
		Assert.Contains(Grid + "StoredItem_bone_5/lbCount = 2", screen);
		Assert.DoesNotContain("StoredItem_rat_5/", screen);
		Assert.Equal(0, game.Pref("rat"));
	}

	[Fact]
	public void RepairRestoresConditionAndSpendsItsCostOrShowsTheShortage() {
		GameRun game = Saved(Helmets);
		// RepairBtn is tried once before any panel is open, then again once the helmet's repair
		// panel is open.
		string screen = Continue(game, "click RepairBtn", "click StoredItem_tier0_helmet_0", "click ItemEquipPanalManager.Repair", "show", "click RepairBtn", "wait 0.5", "show");
		// The button is on the repair panel: before it opens there is none to click.
		Assert.Contains("nothing to click: RepairBtn", screen.Split("> show")[0]);
		// Condition 5 shows as 25% and the repair sets it to 20, which fits a full condition of 20
		// (5 / 20 = 25%).
		Assert.Contains("EquipmentRepairPanalManager/objTargetPanal/lbBeforeCondition = 25%", screen);
		Assert.Contains("Message/objLabel = Wooden Helmet repaired!", screen);
		Assert.Contains("native_id=\"11\" condition=\"20\"", game.SaveFile("equipment.xml"));
		// The cost is read back from the prefs after the run: no grass is left and one branch
		// remains.
		Assert.Equal(0, game.Pref("grass"));
		Assert.Equal(1, game.Pref("branch"));

		// The helmet is put back at condition 5 and repaired again, now without grass. The repair
		// must fail and leave both the condition and the branch count unchanged.
		File.WriteAllText(Path.Combine(game.dir, "equipment.xml"), Helmets);
		screen = Continue(game, "click StoredItem_tier0_helmet_0", "click ItemEquipPanalManager.Repair", "click RepairBtn", "wait 0.5", "show");
		Assert.Contains("Message/objLabel = Not enough materials.", screen);
		Assert.Contains("native_id=\"11\" condition=\"5\"", game.SaveFile("equipment.xml"));
		Assert.Equal(1, game.Pref("branch"));
	}

	[Fact]
	public void UpgradeNeedsTheWorkbenchLevelAndTheResourcesThenSwapsTheWornPiece() {
		// Equips tier0, opens its upgrade from the backpack and confirms it, then shows character
		// info for the resulting defence.
		string[] upgrade = { "click StoredItem_tier0_helmet_0", "click ItemEquipPanalManager.Equip", "click StoredItem_tier0_helmet_0",
			"click ItemEquipPanalManager.Upgrade", "click EquipmentUpgradePanalManager.Upgrade", "wait 0.5", "click BackpackOutBtn", "click CharacterInfoBtn", "wait 1", "show" };
		GameRun game = Saved(Helmets, ("fur", 2), ("rope", 1));
		// There is no workbench_level pref, so the level check refuses even though fur and rope
		// suffice.
		Assert.Contains("Message/objLabel = Your workbench level is too low.", Continue(game, upgrade));

		game = Saved(Helmets, ("workbench_level", 1), ("fur", 1), ("rope", 1));
		// At level 1 with only one fur the materials are short, and the refused upgrade spends
		// nothing.
		Assert.Contains("Message/objLabel = Not enough materials.", Continue(game, upgrade));
		Assert.Equal(1, game.Pref("fur"));

		// Two fur and one rope are enough and both are used up. The saved entry with native_id 11
		// keeps its id and slot but becomes a tier1 helmet at condition 30, giving defence 2.0.
		game = Saved(Helmets, ("workbench_level", 1), ("fur", 2), ("rope", 1));
		string screen = Continue(game, upgrade);
		Assert.Contains("CharacterInfoPanalManager/objTargetPanal/lbDf = 2.0", screen);
		Assert.Contains("name=\"tier1_helmet\" native_id=\"11\" condition=\"30\" slot=\"1\"", game.SaveFile("equipment.xml"));
		Assert.Equal(0, game.Pref("fur"));
		Assert.Equal(0, game.Pref("rope"));
	}
}
