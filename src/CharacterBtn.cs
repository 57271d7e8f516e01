/*
 * Shows one selectable character in the menu. SetItem stores the character data, finds its sprite
 * atlas and looks up the character index from its name. UpdateLock compares the shared experience
 * points with the character's requirement. A locked character shows a lock and a progress bar; an
 * unlocked one shows its tutorial button, and for Daisy or Jack LocalData's lock state is
 * refreshed. Clicking a locked button opens a notice; otherwise the data goes to MenuPanalManager
 * and the focus frame is shown.
 */
using UnityEngine;

//캐릭터 버튼
public class CharacterBtn : MonoBehaviour
{
	public UISprite spImg;
	public UISprite spFocus;
	public UILabel lbName;
	public GameObject objLock;
	public UILabel lbReqExpPoint;
	public UISprite spExp;
	public TutorialBtn tutorialBtn;

	/// <summary>
	/// Set by SetItem from the sprite name and used by UpdateLock to pick which lock state to
	/// refresh.
	/// </summary>
	CHARACTER_INDEX characterIndex;
	MyCharacterData myCharacterData;

	void OnPress(bool isPress)
	{

	}

	void OnClick()
	{
		if (objLock.activeSelf)
		{
			DefaultComfirmPanalManager.instance.In
				(
					LocalData.languagePack.confirmPanalDic["character_lock_title"],
					LocalData.languagePack.confirmPanalDic["character_lock_text"],
					true
				);
		}
		else
		{
			//클릭 사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ITEM_CLICK);

			MenuPanalManager.instance.MenuUpdate(gameObject, myCharacterData);
			InFocus();
		}
	}

	//포커스 표시
	public void InFocus()
	{
		spFocus.enabled = true;
	}

	//포커스 해제
	public void OutFocus()
	{
		spFocus.enabled = false;
	}

	/// <summary>
	/// Reads myCharacterData, so SetItem must run before this.
	/// </summary>
	public void UpdateLock()
	{
		bool locked = false;

		// Equal values unlock, so 120 of 120 required points counts as unlocked.
		if (ShareInternalDataManager.instance.curExpPoint < myCharacterData.reqExpPoint)
		{
			locked = true;
		}
		else
		{
			locked = false;

			//캐릭터 상태 업데이트
			switch (characterIndex)
			{
				case CHARACTER_INDEX.DAISY:
					LocalData.instance.UpdateDaisyLockState();
					break;

				case CHARACTER_INDEX.JACK:
					LocalData.instance.UpdateJackLockState();
					break;
			}
		}

		objLock.SetActive(locked);
		tutorialBtn.gameObject.SetActive(!locked);

		if (locked)
		{
			// Held as floats so the division isn't integer division: 30 of 120 points gives
			// fillAmount 0.25 and the label "30/120".
			float totalExp = myCharacterData.reqExpPoint;
			float curExp = ShareInternalDataManager.instance.curExpPoint;

			spExp.fillAmount = curExp / totalExp;
			lbReqExpPoint.text = curExp.ToString() + "/" + totalExp.ToString();
		}
	}

	//현재 캐릭터 데이터를 가져옴
	public MyCharacterData GetMyCharacterData()
	{
		return myCharacterData;
	}

	public CHARACTER_INDEX GetCharacterIndex()
	{
		return characterIndex;
	}

	public void SetItem(MyCharacterData myCharacterData)
	{
		this.myCharacterData = myCharacterData;

		string spriteName = myCharacterData.name;
		BetterList<string> res = AtlasManager.instance.UI_Atlas00.GetListOfSprites();

		if (res.Contains(spriteName))
		{
			spImg.atlas = AtlasManager.instance.UI_Atlas00;
		}

		res = AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites();

		if (res.Contains(spriteName))
		{
			spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas;
		}

		res = AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites();

		if (res.Contains(spriteName))
		{
			spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
		}

		res = AtlasManager.instance.defaultAtlas.GetListOfSprites();

		if (res.Contains(spriteName))
		{
			spImg.atlas = AtlasManager.instance.defaultAtlas;
		}

		res = AtlasManager.instance.defaultAtlas01.GetListOfSprites();

		if (res.Contains(spriteName))
		{
			spImg.atlas = AtlasManager.instance.defaultAtlas01;
		}

		// As in the other item buttons, the last atlas that contains the name wins.
		spImg.spriteName = spriteName;
		lbName.text = myCharacterData.dpName;
		// The index comes from the sprite name, not from the display name shown in lbName.
		characterIndex = LocalData.instance.GetCharacterIndexToName(spriteName);
	}
}
