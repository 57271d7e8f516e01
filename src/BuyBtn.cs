/*
 * Purchase button that, while isAble is true, calls RobbyBtnOverlapController with false and opens
 * the purchase panel; a press plays a click sound.
 */
using UnityEngine;

public class BuyBtn : MonoSingleton<BuyBtn> {
	public bool isAble = true;

	public override void Init() {
		base.Init();
	}

	void OnPress(bool press) {
		if(press) {
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	void OnClick() {
		if(!isAble) { return; }

		GameManager.instance.RobbyBtnOverlapController(false);
		PurchasePanalManager.instance.In();
	}
}
