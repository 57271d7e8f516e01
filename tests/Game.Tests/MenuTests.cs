using Xunit;

/// <summary>Launch and the menu, played through the start (issue 5).</summary>
public class MenuTests {
	[Fact]
	public void LaunchLoadsTheSaveAndShowsTheMenuInTheSavedLanguage() {
		GameRun game = new GameRun();
		string screen = game.Play("wait 3", "show");
		Assert.Contains("GameManager/lbVersion = Version 1.0.0", screen);
		Assert.Contains("NewGameBtn/lbText = New Game", screen);
		Assert.Contains("HpBarUI/lbValue = 100/100", screen);
		Assert.Equal(200, game.Pref("diamond"));

		game.SetPref("language", 23);
		Assert.Contains("NewGameBtn/lbText = 새 게임", game.Play("wait 3", "show"));
	}
}
