/*
 * Asks the player to confirm a language switch. SetLanguage stores the choice and shows its name
 * and flag. Ok writes the choice to LocalData.curLanguage, saves it and quits the application 0.2
 * s later, while Cancel only closes the panel.
 */
using UnityEngine;
using System.Collections;

public class LanguageChangeConfirmPanalManager : DefaultPanal
{
    #region Singleton
    public static LanguageChangeConfirmPanalManager instance = null;
    #endregion

    public UILabel lbTitle;
    public UILabel lbText;
    public UILabel lbSelectedLanguage;
    public UISprite spSelectedLanguage;
    public UILabel lbOk;
    public UILabel lbCancel;

    private SystemLanguage selectedLanguage;

    public override void Awake()
    {
        base.Awake();

        instance = this;
    }

    void Start()
    {
        // Title, text and button captions are read once in Start from the current language pack.
        lbTitle.text = LocalData.languagePack.confirmPanalDic["change_language_title"];
        lbText.text = LocalData.languagePack.confirmPanalDic["change_language_text"];
        lbOk.text = LocalData.languagePack.commonDic["ok"];
        lbCancel.text = LocalData.languagePack.commonDic["cancel"];
    }

    public void SetLanguage(SystemLanguage selectedLanguage)
    {
        this.selectedLanguage = selectedLanguage;
        // Korean shows the Korean label and flag. English and any other language show the English
        // label and the US flag, though the stored value keeps the language passed in.
        switch (this.selectedLanguage)
        {
            case SystemLanguage.English:
                lbSelectedLanguage.text = "english";
                spSelectedLanguage.spriteName = "national_flag_US";
                break;
            case SystemLanguage.Korean:
                lbSelectedLanguage.text = "한국어";
                spSelectedLanguage.spriteName = "national_flag_KR";
                break;
            default:
                lbSelectedLanguage.text = "english";
                spSelectedLanguage.spriteName = "national_flag_US";
                break;
        }
    }

    public override void In()
    {
        base.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

    public override void Out()
    {
        base.Out();
    }

    public void Ok()
    {
        Out();

        LocalData.curLanguage = selectedLanguage;
        LocalData.instance.SaveLanguage();
        // The 0.2 s wait in CorExit gives the click sound played just below time to start before
        // Application.Quit ends the app.
        StartCoroutine(CorExit());

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }

    IEnumerator CorExit()
    {
        yield return new WaitForSeconds(0.2f);
        Application.Quit();
    }

    public void Cancel()
    {
        Out();
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }
}
