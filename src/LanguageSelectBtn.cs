/*
 * Passes this button's inspector-set language to the confirm panel, then opens that panel.
 */
using UnityEngine;

public class LanguageSelectBtn : MonoBehaviour {

	public SystemLanguage type;

	void OnClick() {
		LanguageChangeConfirmPanalManager.instance.SetLanguage( type );
		LanguageChangeConfirmPanalManager.instance.In();
	}
}
