/*
 * Button that opens the attributes panel and shows the current character's head sprite. It can be
 * dimmed and made unclickable.
 */
using UnityEngine;

public class AttributesBtn : DefaultBtn {
	public static AttributesBtn instance;

	public UISprite spImage;

	public GameObject objMark;

	public UIWidget wgBtn;
	public BoxCollider collBtn;

	public UILabel lbTextName;

	void Start() {
		lbTextName.text = LocalData.languagePack.commonDic["attributes"];
	}

	void Awake() {
		instance = this;
	}

	public void SetImage(CHARACTER_INDEX index) {
		// Sprite names are the lowercased character enum name followed by _head.
		spImage.spriteName = index.ToString().ToLower() + "_head";
	}

	public void SetActivate(bool value) {
		if(value) {
			wgBtn.alpha = 1.0f;
			collBtn.enabled = true;
		} else {
			// The disabled state is shown at 20% alpha with the collider off, so no clicks arrive.
			wgBtn.alpha = 0.2f;
			collBtn.enabled = false;
		}
	}

	void OnPress(bool isPress) {
		base.OnPress(isPress);

		if(isPress) {
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}

		// The mark is hidden on both press and release.
		objMark.SetActive(false);
	}

	void OnClick() {
		AttributesPanalManager.instance.In();
	}
}
