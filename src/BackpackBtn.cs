/*
 * Backpack button that shows the backpack level above the localized item name. Enable and Disable
 * fade and lock it, and a click opens the backpack panel except during battle.
 */
using UnityEngine;

public class BackpackBtn : MonoBehaviour {
	public static BackpackBtn instance;

	UISprite spImg;
	BoxCollider coll;
	public UILabel lbText;

	/// <summary>
	/// Level part of the label; SetText stores it without refreshing lbText, which only Reset and
	/// UpdateLevel rebuild.
	/// </summary>
	string text;
	public bool isAble = true;

	void Awake() {
		instance = this;

		spImg = transform.GetComponent<UISprite>();
		coll = transform.GetComponent<BoxCollider>();
	}

	public void SetText(string text) {
		this.text = text;
	}

	public void Reset() {
        // Korean puts the number before the word, while English and all other languages use the lv
        // prefix.
        switch (LocalData.curLanguage) {
            case SystemLanguage.English:
                text = "lv 0";
                break;
            case SystemLanguage.Korean:
                text = "0 레벨";
                break;
            default:
                text = "lv 0";
                break;
        }
		lbText.text = text + "\n" + LocalData.languagePack.itemDic[ITEM_INDEX.BACKPACK];
    }

	public void UpdateLevel(int level) {
        switch (LocalData.curLanguage) {
            case SystemLanguage.English:
                text = "lv " + level.ToString();
                break;
            case SystemLanguage.Korean:
                text = level.ToString() + " 레벨";
                break;
            default:
                text = "lv " + level.ToString();
                break;
        }
		lbText.text = text + "\n" + LocalData.languagePack.itemDic[ITEM_INDEX.BACKPACK];
	}

	void OnPress(bool isPress) {
		if(isPress) {
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_BACKPACK);
		}
	}

	void OnClick() {
		GAME_STATE gameState = ShareInternalDataManager.instance.gameState;
		// Clicks are ignored while a battle is on.
		if(gameState == GAME_STATE.BATTLE) {
			return;
		}

		BackpackPanalManager.instance.In();
	}

	public void Enable() {
		TweenAlpha.Begin(this.gameObject, 0.2f, 1f);
		coll.enabled = true;
	}

	public void Disable() {
		// The disabled button shows at 25% alpha with its collider off, so taps stop reaching
		// OnClick.
		TweenAlpha.Begin(this.gameObject, 0.2f, 0.25f);
		coll.enabled = false;
	}
}
