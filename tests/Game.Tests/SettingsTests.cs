/*
 * Tests the game in two ways that share one save folder. GameRun starts the game as a separate
 * process. GameHere loads the Game and Stubs assemblies into a collectible load context inside the
 * test process. That lets a test call into Stubs before playing and read live game objects by
 * reflection afterwards. Each test plays one launch one way and checks the next launch another
 * way. GameHere sets process-wide environment variables and keeps a scene in static fields, so the
 * collection turns parallel runs off. Tests split the printed screen on "> show" to check each
 * snapshot in order.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

/// <summary>Its tests run the game inside the test process, so no other test may run beside them.</summary>
[CollectionDefinition("Game in the test process", DisableParallelization = true)]
public class GameInTestProcess { }

/// <summary>Settings, language, first-launch story, tutorial, help cards, ad reward, purchase and review.</summary>
[Collection("Game in the test process")]
public class SettingsTests {
	/// <summary>
	/// The game started inside this test process, in a load context of its own (its own statics, one
	/// scene): the test's own calls reach the stand-ins, and the game's state can be read.
	/// </summary>
	sealed class GameHere : AssemblyLoadContext {
		/// <summary>
		/// These hold the copies loaded in this context. Every reflection lookup goes through them,
		/// not through the test's own references to the game types.
		/// </summary>
		public readonly Assembly game, stubs;

		/// <summary>
		/// Passing true makes the context collectible. The environment variables are process-wide,
		/// so each new GameHere overwrites the previous run's folder and seed.
		/// </summary>
		public GameHere(GameRun run) : base(true) {
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", run.dir);
			Environment.SetEnvironmentVariable("GAME_SEED", run.seed.ToString());
			stubs = LoadFromAssemblyName(new AssemblyName("Stubs"));
			game = LoadFromAssemblyName(new AssemblyName("Game"));
		}

		/// <summary>
		/// Only Game and Stubs are loaded from the test's output folder into this context, which
		/// gives them their own statics. For any other name, null hands resolution back to the
		/// default context, so shared libraries are the test's own copies.
		/// </summary>
		protected override Assembly Load(AssemblyName name) {
			return name.Name == "Game" || name.Name == "Stubs" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}

		/// <summary>The first call builds the scene as the start does; each call types its commands.</summary>
		public string Play(params string[] commands) {
			// EngineLoop and CommandRunner are looked up in this context's Stubs copy, so they act
			// on this context's scene and statics.
			Type loop = stubs.GetType("UnityEngine.EngineLoop");
			// A null LocalData.instance means the scene was not built yet in this context. Later
			// calls skip the build and keep acting on the same objects.
			if (Field("LocalData", "instance") == null) {
				loop.GetMethod("BeginScene").Invoke(null, null);
				game.GetType("Scene").GetMethod("Build").Invoke(null, null);
				loop.GetMethod("EndScene").Invoke(null, null);
			}
			var screen = new StringWriter();
			// The commands are joined with newlines and read like typed input. Output goes to the
			// StringWriter rather than the console.
			stubs.GetType("CommandRunner").GetMethod("Run").Invoke(null, new object[] { new StringReader(string.Join("\n", commands)), screen });
			return screen.ToString();
		}

		/// <summary>A field (public or not) of the scene object reached through the class's instance.</summary>
		public object Field(string type, string field) {
			// Static is needed because instance is static. Instance is needed for the requested
			// field. FlattenHierarchy lets a static declared on a base class be found too.
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			Type t = game.GetType(type);
			object instance = t.GetField("instance", all).GetValue(null);
			// Asking for "instance" returns the object itself; any other name reads that field on
			// it. An unknown type or field name throws NullReferenceException here.
			return field == "instance" ? instance : t.GetField(field, all).GetValue(instance);
		}

		public bool Enabled(object component) {
			// The component's type lives in this context's assemblies, so enabled is read through
			// reflection instead of a typed cast.
			return (bool)component.GetType().GetProperty("enabled").GetValue(component);
		}
	}

	[Fact]
	public void SettingsTogglesSaveTheirBitsAndTheNextLaunchAppliesThem() {
		GameRun run = new GameRun();
		string screen = run.Play("wait 1", "click SettingBtn", "show", "click SettingPanalManager.ToggleSound", "click SettingPanalManager.ToggleAO", "click SettingOutBtn", "show");
		// Index 1 is the text between the first and second show echoes; index 2 is the text after
		// the second.
		Assert.Contains("SettingPanalManager/objTargetPanal", screen.Split("> show")[1]);
		Assert.DoesNotContain("SettingPanalManager/objTargetPanal", screen.Split("> show")[2]);
		// Read as bit flips, a start with only SOUND set becomes AO once SOUND and AO are toggled.
		// Toggling both again further down brings back SOUND.
		Assert.Equal((int)SETTING_TOGGLE_TYPE.AO, run.Pref("setting_value"));

		// The next launch runs in-process on the same folder, so it reads the bits just saved.
		GameHere here = new GameHere(run);
		here.Play("wait 1");
		dynamic post = here.Field("PostEffectController", "instance");
		// Sound off shows as audioFire being muted. AO on enables amplifyOcclusion[1], while the
		// motion and color effects stay off.
		Assert.True((bool)((dynamic)here.Field("AudioManager", "audioFire")).mute);
		Assert.True(here.Enabled(post.amplifyOcclusion[1]));
		Assert.False(here.Enabled(post.amplifyMotionEffect));
		Assert.False(here.Enabled(post.amplifyColorEffect[0]));

		// This reuses the same scene, so post still points at the live controller and reflects the
		// toggles.
		here.Play("click SettingBtn", "click SettingPanalManager.ToggleSound", "click SettingPanalManager.ToggleAO");
		Assert.False((bool)((dynamic)here.Field("AudioManager", "audioFire")).mute);
		Assert.False(here.Enabled(post.amplifyOcclusion[1]));
		// run.Pref reads the file, so toggling alone saved the new value without any exit.
		Assert.Equal((int)SETTING_TOGGLE_TYPE.SOUND, run.Pref("setting_value"));
	}

	[Fact]
	public void LanguageChoiceIsSavedAndEndsTheRunButACancelChangesNothing() {
		GameRun run = new GameRun();
		string screen = run.Play("wait 1", "click LanguageSettingBtn", "click LanguageSelectBtnKorean", "show",
			"click LanguageChangeConfirmPanalManager.Cancel", "show", "click LanguageSelectBtnKorean", "click LanguageChangeConfirmPanalManager.Ok", "show");
		string[] shows = screen.Split("> show");
		Assert.Contains("LanguageChangeConfirmPanalManager/objTargetPanal/lbSelectedLanguage = 한국어", shows[1]);
		Assert.DoesNotContain("LanguageChangeConfirmPanalManager/objTargetPanal", shows[2]);
		Assert.Contains("NewGameBtn/lbText = New Game", shows[2]);
		// Three parts mean exactly two echoed shows. The show after Ok never printed because Ok
		// ends the run.
		Assert.Equal(3, shows.Length);
		Assert.Equal((int)UnityEngine.SystemLanguage.Korean, run.Pref("language"));

		// This launch starts in Korean. Choosing English and Ok ends it before any later show, so
		// English only appears on the following launch.
		screen = run.Play("wait 1", "show", "click LanguageSettingBtn", "click LanguageSelectBtnEnglish", "click LanguageChangeConfirmPanalManager.Ok");
		Assert.Contains("NewGameBtn/lbText = 새 게임", screen);
		Assert.Contains("LanguageSettingBtn/lbTextName = 언어", screen);
		Assert.Contains("NewGameBtn/lbText = New Game", run.Play("wait 1", "show"));
	}

	[Fact]
	public void FirstLaunchStoryRunsOnceThenTheCautionNotice() {
		GameRun run = new GameRun();
		// After 1.5 seconds the story shows its first bubble. After 18 more it shows the last
		// bubble together with the Caution notice, which Out closes.
		string[] shows = run.Play("wait 1.5", "show", "wait 18", "show", "click CautionPanalManager.Out", "show").Split("> show");
		Assert.Contains("SpeechBubbleForA/lbText = Where... where are we?", shows[1]);
		Assert.DoesNotContain("CautionPanalManager/objTargetPanal", shows[1]);
		Assert.Contains("SpeechBubbleForB/lbText = Come on, let's get started.", shows[2]);
		Assert.Contains("CautionPanalManager/objTargetPanal/lbTitle = Caution", shows[2]);
		Assert.DoesNotContain("CautionPanalManager/objTargetPanal", shows[3]);
		// is_first is 1 once the story has run, and the next launch shows neither the story nor
		// the notice.
		Assert.Equal(1, run.Pref("is_first"));

		string screen = run.Play("wait 3", "show");
		Assert.DoesNotContain("Where... where are we?", screen);
		Assert.DoesNotContain("CautionPanalManager/objTargetPanal", screen);
	}

	[Fact]
	public void TutorialRunsToItsEndAfterTheFirstNewGame() {
		GameRun run = new GameRun();
		string[] shows = run.Play("wait 1", "click NewGameBtn", "wait 2", "show",
			"click conversationNextBtn", "click conversationNextBtn", "click conversationNextBtn", "click conversationNextBtn", "show",
			"click WorkBenchShortcutBtn", "click CombinedItem_tier0_sword_9", "click MixedItemConfirmPanalManager.Make", "click StoredItem_tier0_sword",
			"click ItemEquipPanalManager.Equip", "click WorkbenchOutBtn", "click OpenMapBtn", "show", "click conversationNextBtn", "show", "wait 5", "show").Split("> show");
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText = Ugh... where am I?", shows[1]);
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText = First I need a weapon.", shows[2]);
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText = The forest is close.", shows[3]);
		Assert.DoesNotContain("ConversationPanalManager/objTargetPanal", shows[4]);
		Assert.Contains("CautionArrowManager/objTargetPanal", shows[4]);
		Assert.DoesNotContain("CautionArrowManager/objTargetPanal", shows[5]);
		// The sword made and equipped during the tutorial is saved to equipment.xml under its item
		// name.
		Assert.Contains("name=\"tier0_sword\"", run.SaveFile("equipment.xml"));
		Assert.Equal(1, run.Pref("able_tutorial"));
	}

	[Fact]
	public void TutorialSkipAsksFirstAndTheNextNewGameHasNoTutorial() {
		GameRun run = new GameRun();
		// Cancel returns to the tutorial's first step. Skip followed by Ok closes the
		// conversation.
		string[] shows = run.Play("wait 1", "click NewGameBtn", "wait 2", "click ConversationPanalManager.Skip", "show",
			"click YesOrNoConfirmPanalManager.Cancel", "show", "click ConversationPanalManager.Skip", "click YesOrNoConfirmPanalManager.Ok", "show").Split("> show");
		Assert.Contains("YesOrNoConfirmPanalManager/objTargetPanal/lbText = Skip the tutorial?", shows[1]);
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText = Ugh... where am I?", shows[2]);
		Assert.DoesNotContain("YesOrNoConfirmPanalManager/objTargetPanal", shows[2]);
		Assert.DoesNotContain("ConversationPanalManager/objTargetPanal", shows[3]);

		// A run already exists, so New Game goes through the reset confirmation. After a skip, it
		// starts with no conversation.
		string screen = run.Play("wait 1", "click NewGameBtn", "click ResetConfirmPanalManager.Ok", "wait 2", "show");
		Assert.Contains("SeasonUI/lbDayCount = Days Survived 1", screen);
		Assert.DoesNotContain("ConversationPanalManager/objTargetPanal", screen);
	}

	[Fact]
	public void TutorialReplayedByAStepButtonLeftAfterASkipShowsItsStepsAgain() {
		// The four clicks travel as one params element. Play joins elements with newlines again,
		// so the game still reads four separate click lines.
		const string Next4 = "click conversationNextBtn\nclick conversationNextBtn\nclick conversationNextBtn\nclick conversationNextBtn";
		// After four steps and a skip, the workbench shortcut brings the tutorial's steps back.
		string[] shows = new GameRun().Play("wait 1", "click NewGameBtn", "wait 2", Next4, "click ConversationPanalManager.Skip", "click YesOrNoConfirmPanalManager.Ok",
			"click WorkBenchShortcutBtn", "wait 3", "show", Next4, "show").Split("> show");
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText = Ugh... where am I?", shows[1]);
		Assert.Contains("ConversationPanalManager/objTargetPanal/lbText = First I need a weapon.", shows[2]);
	}

	[Fact]
	public void HelpCardsShowTheirTextAndClose() {
		// A path with a slash selects a button inside a named object, such as the help button on a
		// character card or inside the item panel.
		string[] shows = new GameRun().Play("wait 1", "click Character_alice_0/tutorialBtn", "show", "click TutorialConfirmPanalManager.Ok", "show",
			"click NewGameBtn", "click BackpackBtn", "click ItemPanalManager/objTargetPanal/TutorialBtn", "show").Split("> show");
		Assert.Contains("TutorialConfirmPanalManager/objTargetPanal/lbTitle = Alice", shows[1]);
		Assert.Contains("TutorialConfirmPanalManager/objTargetPanal/lbTextByComplex = Alice is brave and never gives up.", shows[1]);
		Assert.DoesNotContain("TutorialConfirmPanalManager/objTargetPanal", shows[2]);
		Assert.Contains("TutorialConfirmPanalManager/objTargetPanal/lbTitle = Information", shows[3]);
		Assert.Contains("lbTextByComplex = Your items are kept in the backpack.", shows[3]);
	}

	[Fact]
	public void AdRewardPaysAndRestartsTheCooldownThatGreysTheButton() {
		GameRun run = new GameRun();
		string screen = run.Play("wait 1", "click AD_Btn", "show");
		Assert.Contains("not clickable (collider off): AD_Btn", screen);
		// The pattern accepts 5:00 or 4:40 through 4:59, which leaves up to twenty seconds for the
		// launch and wait.
		Assert.Matches(@"ADS_Manager/lbADS_Text = (5:00|4:[45]\d)", screen);

		// Ticks divided by 10,000,000 gives whole seconds. The uint cast keeps the low 32 bits,
		// which int then reads back. Setting ADS_Time 301 seconds back puts it just past the
		// five-minute countdown.
		int now = (int)(uint)(DateTime.Now.Ticks / 10000000);
		run.SetPref("ADS_Time", now - 301);
		string[] shows = run.Play("wait 1", "show", "click AD_Btn", "click YesOrNoConfirmPanalManager.Ok", "wait 1", "show", "click AD_Btn").Split("> show");
		Assert.DoesNotContain("lbADS_Text", shows[1]);
		// One ad reward adds 10 gems, taking 200 to 210. It also restarts the countdown and
		// switches the button's collider off again.
		Assert.Contains("GemManager/lbCount = 210", shows[2]);
		Assert.Matches(@"ADS_Manager/lbADS_Text = (4:5\d|5:00)", shows[2]);
		Assert.Contains("not clickable (collider off): AD_Btn", shows[2]);
		Assert.Equal(210, run.Pref("diamond"));
		// ADS_Time is reset to the moment of the reward, no more than a minute after now.
		Assert.InRange(run.Pref("ADS_Time"), now, now + 60);
	}

	[Fact]
	public void PurchaseGrantsNothingUnlessTheStoreAnswersPaid() {
		GameRun run = new GameRun();
		string[] shows = run.Play("wait 1", "click DiamondBtn", "click DiamondConfirmPanal.Ok", "click PurchasePanalManager.Buy", "show", "click PurchaseOutBtn", "show").Split("> show");
		Assert.Contains("PurchasePanalManager/objTargetPanal/lbBuy = Buy", shows[1]);
		Assert.DoesNotContain("lbThanks", shows[1]);
		Assert.DoesNotContain("PurchasePanalManager/objTargetPanal", shows[2]);
		// By default the store does not answer paid, so Buy leaves donate at 0 and shows no
		// thanks.
		Assert.Equal(0, run.Pref("donate"));

		GameHere here = new GameHere(run);
		// SetPaidForTest is called on this context's Stubs copy. It changes only the in-process
		// game, not later GameRun processes.
		here.stubs.GetType("Billing.Store").GetMethod("SetPaidForTest").Invoke(null, new object[] { true });
		string screen = here.Play("wait 1", "click BuyBtn", "click PurchasePanalManager.Buy", "show");
		Assert.Contains("PurchasePanalManager/objTargetPanal/lbThanks = Thank you for your support!", screen);
		Assert.DoesNotContain("lbBuy", screen);
		Assert.Equal(1, run.Pref("donate"));

		// This later out-of-process launch shows the thanks because donate 1 was saved.
		Assert.Contains("lbThanks = Thank you for your support!", run.Play("wait 1", "click BuyBtn", "show"));
	}

	[Fact]
	public void ReviewRewardIsGivenOnce() {
		GameRun run = new GameRun();
		string[] shows = run.Play("wait 1", "click ReviewBtn", "show", "click YesOrNoConfirmPanalManager.Ok", "wait 1", "show", "click ReviewBtn").Split("> show");
		Assert.Contains("YesOrNoConfirmPanalManager/objTargetPanal/objToggle/lbSubText = Leave a review", shows[1]);
		// Accepting the offer prints an OpenURL line instead of opening anything.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.BRAVADEX.PocketSurvival", shows[1]);
		// The review reward adds 80 gems, taking 200 to 280. Afterwards ReviewBtn has nothing to
		// click, on this launch and on the next.
		Assert.Contains("GemManager/lbCount = 280", shows[2]);
		Assert.DoesNotContain("YesOrNoConfirmPanalManager/objTargetPanal", shows[2]);
		Assert.Contains("nothing to click: ReviewBtn", shows[2]);
		Assert.Equal(280, run.Pref("diamond"));

		Assert.Contains("nothing to click: ReviewBtn", run.Play("wait 1", "click ReviewBtn"));
		Assert.Equal(280, run.Pref("diamond"));
	}

	[Fact]
	public void ReviewCancelKeepsTheOfferUnlessToldNotToShowItAgain() {
		GameRun run = new GameRun();
		string screen = run.Play("wait 1", "click ReviewBtn", "click YesOrNoConfirmPanalManager.Cancel", "click ReviewBtn", "show",
			"click objToggle", "click YesOrNoConfirmPanalManager.Cancel", "click ReviewBtn");
		Assert.Contains("YesOrNoConfirmPanalManager/objTargetPanal/lbTextTitle = Reward", screen);
		Assert.Contains("nothing to click: ReviewBtn", screen);
		Assert.DoesNotContain("OpenURL", screen);
		Assert.Equal(1, run.Pref("review_reward"));
		Assert.Equal(200, run.Pref("diamond"));
	}
}
