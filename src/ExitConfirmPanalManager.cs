/*
 * Confirmation dialog for quitting: Ok saves all local data and calls Application.Quit, Cancel
 * only closes it.
 */
using UnityEngine;

public class ExitConfirmPanalManager : DefaultPanal {
    public static ExitConfirmPanalManager instance;

    public GameObject objDummyCharacter;

    public UILabel lbTitle;
    public UILabel lbText;
    public UILabel lbOk;
    public UILabel lbCancel;

    public override void Awake() {
        base.Awake();
        instance = this;
    }

    private void Start() {
        lbTitle.text = LocalData.languagePack.confirmPanalDic["tutorial_exit_title"];
        lbText.text = LocalData.languagePack.confirmPanalDic["exit"];
        lbOk.text = LocalData.languagePack.commonDic["ok"];
        lbCancel.text = LocalData.languagePack.commonDic["cancel"];
    }

    public override void In() {
        base.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
        // The dummy character is hidden while the dialog is open and shown again by Out, which
        // both buttons call.
        objDummyCharacter.SetActive(false);
    }

    public override void Out() {
        base.Out();

        objDummyCharacter.SetActive(true);
    }

    public void Ok() {
        Out();
        // Everything is saved before Application.Quit, which the Unity editor ignores.
        LocalData.instance.SaveAll();
        Application.Quit();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    public void Cancel() {
        Out();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }
}
