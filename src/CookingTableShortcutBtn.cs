/*
 * Shortcut to the cooking panel. Its label shows a localized level line above the localized
 * cooking pot name. Reset, also run from Start, enables the button and shows level 0. UpdateLevel
 * rebuilds the label for a new level. A click opens the panel only while isAble is set, and
 * Activate and Deactivate set isAble with a fade.
 */
using UnityEngine;

using Holoville.HOTween.Core;

//쿠킹 메뉴 버튼
public class CookingTableShortcutBtn : MonoBehaviour
{
	public static CookingTableShortcutBtn instance;

	public ItemObject itemObject;
	public UILabel lbText;
	string text;

	public bool isAble = true;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Run in Start rather than Awake so the language pack is read after every Awake has run.
		Reset();
	}

	//리셋
	public void Reset()
	{
		isAble = true;

		switch (LocalData.curLanguage)
		{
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

		// Korean gives "0 레벨" and English or any other language gives "lv 0", each followed by a
		// newline and the item name.
		lbText.text = text + "\n" + LocalData.languagePack.itemDic[ITEM_INDEX.COOKINGPOT];
	}

	//텍스트 설정
	public void SetText(string text)
	{
		this.text = text;
	}

	//레벨 업그레이드 업데이트
	public void UpdateLevel(int level)
	{
		switch (LocalData.curLanguage)
		{
			case SystemLanguage.English:
				// Level 2 in English gives "lv 2".
				text = "lv " + level.ToString();
				break;

			case SystemLanguage.Korean:
				text = level.ToString() + " 레벨";
				break;

			default:
				text = "lv " + level.ToString();
				break;
		}

		lbText.text = text + "\n" + LocalData.languagePack.itemDic[ITEM_INDEX.COOKINGPOT];
	}

	void OnPress(bool press)
	{
		if (press == true)
		{
			//사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_INFO);

			//버튼 점프 트윈
			itemObject.JumpTween();
		}
	}

	void OnClick()
	{
		if (isAble == false)
			return;

		GameManager.instance.RobbyBtnOverlapController(false);

		CookingPanalManager.instance.In();
	}

	public void Activate()
	{
		isAble = true;
		TweenAlpha.Begin(gameObject, 0.25f, 1, 0);
	}

	public void Deactivate()
	{
		isAble = false;
		TweenAlpha.Begin(gameObject, 0.25f, 0, 0);
	}
}
