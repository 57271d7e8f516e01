/*
 * Language menu panel whose opening hides the title screen and the dummy character root, and whose
 * closing brings both back. Its caption comes from the language pack in Start.
 */
using UnityEngine;

public class LanguagePanalManager : DefaultPanal
{
    #region Singleton
    public static LanguagePanalManager instance = null;
    #endregion

    public UILabel lbText;

    public override void Awake()
    {
        instance = this;

        base.Awake();
    }

	void Start()
	{
        lbText.text = LocalData.languagePack.commonDic["language"];
	}

	public override void In()
	{
		base.In ();

		MonoSingleton<TitleManager>.instance.Out ();
		ItemDummyCharacter.instance.SetCharacterRoot (false);
	}

	public override void Out()
	{
		base.Out ();

		MonoSingleton<TitleManager>.instance.In ();
		ItemDummyCharacter.instance.SetCharacterRoot (true);
	}
}
