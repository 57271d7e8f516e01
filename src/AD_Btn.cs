/*
 * Singleton button that, when clicked, opens the shared yes/no confirm panel with localized
 * ad-watch texts, tagged as an ad reward confirmation.
 */
using UnityEngine;

public class AD_Btn : MonoSingleton<AD_Btn> {
	BoxCollider collAd_Btn;

	public override void Init() {
		base.Init();

		collAd_Btn = GetComponent<BoxCollider>();
	}

	public void SetCollider(bool value) {
		collAd_Btn.enabled = value;
	}

	void OnClick() {
		// The panel type is set before In is called, so it is already in place when the panel
		// opens.
		YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.AD_REWARD_CONFIRM;
		YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.confirmPanalDic["ad_watch_title"],
										LocalData.languagePack.confirmPanalDic["ad_watch_text"],
										LocalData.languagePack.commonDic["watch"],
										LocalData.languagePack.commonDic["cancel"]);
	}
}
