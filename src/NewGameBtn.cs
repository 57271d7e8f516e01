/*
 * Starts a new game or asks to reset an existing one. If the shared data marks a new game, it
 * moves to the lobby, runs the intro tutorial once and closes the menu. Otherwise it opens the
 * reset confirm panel and hides the dummy character. The click does nothing while isAble is false.
 */
using UnityEngine;

public class NewGameBtn : DefaultBtn {

	public static NewGameBtn instance;

	void Awake() {
		instance = this;
	}

	public UILabel lbText;

	void OnPress( bool isPress ) {
		base.OnPress( isPress );
		if ( isPress ) {
			MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.CLICK );
		}
	}

	public bool isAble = true;


	public void SetText( string text ) {
		this.lbText.text = text;
	}

	public void OnClick() {
		if ( ! this.isAble ) {
			return;
		}

		GameManager.instance.MenuBtnOverlapController( false );
		// In the reset branch the method returns early, so the tutorial check and
		// MenuPanalManager.Out run only for a real new game.
		if ( ShareInternalDataManager.instance.isNewGame ) {
			GameManager.instance.MenuToRobbyByNewGame();
		} else {
			ResetConfirmPanalManager.instance.In();
			ItemDummyCharacter.instance.SetCharacterRoot( false );
			return;
		}

		// ableTutorial is cleared and saved right after the tutorial starts, so later new games
		// skip the intro.
		if ( LocalData.ableTutorial ) {
			MonoSingleton<ActionManager>.instance.IntroTutorialStart();
			LocalData.ableTutorial = false;
			LocalData.instance.SaveAbleTutorial();
		}
		MenuPanalManager.instance.Out();
	}
}
