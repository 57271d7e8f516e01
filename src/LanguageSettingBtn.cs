/*
 * On Start, shows the US flag for English and for any language other than Korean, which gets the
 * KR flag. It also sets the label from the language pack. A click opens the language panel.
 */
using UnityEngine;

public class LanguageSettingBtn : MonoSingleton<LanguageSettingBtn> {

	public UILabel lbTextName;

	void Start() {
		switch ( LocalData.curLanguage ) {
			case SystemLanguage.English:
				GetComponent<UISprite>().spriteName = "national_flag_US";
				break;
			case SystemLanguage.Korean:
				GetComponent<UISprite>().spriteName = "national_flag_KR";
				break;
			default:
				GetComponent<UISprite>().spriteName = "national_flag_US";
				break;
		}
		lbTextName.text = LocalData.languagePack.commonDic[ "language" ];
	}

	void OnClick() {
		LanguagePanalManager.instance.In();
	}
}
