using System.Collections;
using UnityEngine;

/// <summary>
/// Asks before a new game overwrites the saved run. Ok wipes the run and starts the new game
/// with the hero selected in the menu; Cancel returns to the menu.
/// </summary>
public class ResetConfirmPanalManager : DefaultPanal
{
    public static ResetConfirmPanalManager instance;

    public UILabel lbTitle;
    public UILabel lbText;
    public UILabel lbOk;
    public UILabel lbCancel;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

    public void SetText(string title, string text, string ok, string cancel)
    {
        lbTitle.text = title;
        lbText.text = text;
        lbOk.text = ok;
        lbCancel.text = cancel;
    }

    public override void In()
    {
        base.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

    /// <summary>
    /// GameOverToMenu is the full run reset (every manager and LocalData.ResetAll). The
    /// menu selection is then applied to the fresh run and the new game begins.
    /// </summary>
    public void Ok()
    {
        Out();

        GameObject objSelected = CharacterPanalManager.instance.objCurrentSelectedCharacterBtn;
        MyCharacterData selectedData = CharacterPanalManager.instance.curMyCharacterData;

        GameManager.instance.GameOverToMenu();

        if (objSelected != null && selectedData != null)
        {
            MenuPanalManager.instance.MenuUpdate(objSelected, selectedData);
            objSelected.GetComponent<CharacterBtn>().InFocus();
        }

        ItemDummyCharacter.instance.SetCharacterRoot(true);
        GameManager.instance.MenuBtnOverlapController(true);
        StartCoroutine(CorNewGame());
    }

    /// <summary>
    /// The old run's item buttons go at the end of this frame, so the new game and its start pack
    /// begin on the next one.
    /// </summary>
    IEnumerator CorNewGame()
    {
        yield return null;

        NewGameBtn.instance.OnClick();
    }

    public void Cancel()
    {
        Out();

        GameManager.instance.MenuBtnOverlapController(true);
        ItemDummyCharacter.instance.SetCharacterRoot(true);

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);
    }
}
