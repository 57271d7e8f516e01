/*
 * Drives the button for one fuel item in the campfire panel. SetItem stores the item, finds the
 * atlas that holds its sprite and fills in the labels. OnClick reads the owned count from
 * LocalData.curItemsDic. Grass, log and branch need at least 2, and fur needs 1. With enough stock
 * it passes the reduced count to SubtractItem, saves, closes the panel through CampfireOutBtn and
 * lights the campfire. If a slot is active, it then opens a yes/no panel about the torch.
 * ItemCountUpdate refreshes the count label and destroys the button once the count reaches zero.
 */
using UnityEngine;

//캠프파이어 아이템 버튼
public class CampfireSourceItemBtn : DefaultBtn
{
	public UISprite spImg;
	public UILabel lbName;
	public UILabel lbCount;
	public UILabel lbMaxCount;

	Item item;

	void OnPress(bool isPress)
	{
		// Runs the shared sink animation from DefaultBtn before adding the click sound.
		base.OnPress(isPress);

		//클릭 사운드
		if (isPress == true)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	void OnClick()
	{
		// SetItem must have run first, or a click does nothing.
		if (item == null)
		{
			return;
		}

		int itemCount = LocalData.curItemsDic[item.name];

		// Item kinds other than the four cases below do nothing on click.
		switch (item.itemIndex)
		{
			case ITEM_INDEX.GRASS:
				if (itemCount >= 2)
				{
					GameManager.instance.RobbyBtnOverlapController(true);
					// Passes itemCount - 2 as the second argument, so owning 5 gives 3.
					GameManager.instance.SubtractItem(item.name, itemCount - 2);
					LocalData.instance.SaveCommonItems();
					CampfireOutBtn.instance.OnClick();
					GameManager.instance.TurnOnCampFire();

					// An active slot means a torch may be in use, so the player is asked about
					// turning it off now that the campfire is lit.
					if (LocalData.activeSlot != null)
					{
						YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
						YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["on_torch_with_campfire_confirm"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
					}
				}
				else
				{
					MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_grass, 1, 0.15f);
				}
				break;

			case ITEM_INDEX.LOG:
				if (itemCount >= 2)
				{
					GameManager.instance.RobbyBtnOverlapController(true);
					GameManager.instance.SubtractItem(item.name, itemCount - 2);
					LocalData.instance.SaveCommonItems();
					CampfireOutBtn.instance.OnClick();
					GameManager.instance.TurnOnCampFire();

					if (LocalData.activeSlot != null)
					{
						YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
						YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["on_torch_with_campfire_confirm"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
					}
				}
				else
				{
					MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_log, 1, 0.15f);
				}
				break;

			case ITEM_INDEX.BRANCH:
				if (itemCount >= 2)
				{
					GameManager.instance.RobbyBtnOverlapController(true);
					GameManager.instance.SubtractItem(item.name, itemCount - 2);
					LocalData.instance.SaveCommonItems();
					CampfireOutBtn.instance.OnClick();
					GameManager.instance.TurnOnCampFire();

					if (LocalData.activeSlot != null)
					{
						YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
						YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["on_torch_with_campfire_confirm"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
					}
				}
				else
				{
					MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_branch, 1, 0.15f);
				}
				break;

			case ITEM_INDEX.FUR:
				// Fur needs only one piece, so owning 1 gives 0.
				if (itemCount >= 1)
				{
					GameManager.instance.RobbyBtnOverlapController(true);
					GameManager.instance.SubtractItem(item.name, itemCount - 1);
					LocalData.instance.SaveCommonItems();
					CampfireOutBtn.instance.OnClick();
					GameManager.instance.TurnOnCampFire();

					if (LocalData.activeSlot != null)
					{
						YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TORCH_TURN_OFF_CONFIRM;
						YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["notice"], LocalData.languagePack.confirmPanalDic["on_torch_with_campfire_confirm"], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
					}
				}
				else
				{
					MonoSingleton<Message>.instance.ActiveMessage(MESSAGE_STATE.not_enough_fur, 1, 0.15f);
				}
				break;
		}
	}

	//아이템 설정
	public void SetItem(Item item)
	{
		this.item = item;

		// The atlas checks run in order and each match overwrites the last. If a sprite is in
		// several atlases, defaultAtlas01 wins. If it is in none, the sprite keeps its previous
		// atlas.
		string spriteName = item.name;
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

		spImg.spriteName = item.name;
		lbName.text = item.name;
		lbCount.text = item.count.ToString();
	}

	public Item GetItem()
	{
		return item;
	}

	public void ItemCountUpdate(int cnt)
	{
		if (item == null)
		{
			return;
		}

		item.count = cnt;

		// A count of zero or less removes the button instead of showing 0.
		if (item.count <= 0)
		{
			Destroy(gameObject);
		}
		else
		{
			lbCount.text = item.count.ToString();
		}
	}

	public void ItemMaxCountUpdate(int cnt, bool isLess)
	{
		// The max label stays visible from the first call on.
		lbMaxCount.gameObject.SetActive(true);
		lbMaxCount.text = cnt.ToString();

		// When isLess is true, the owned count is drawn in red; when false, in white.
		if (isLess == true)
		{
			lbCount.color = Color.red;
		}
		else
		{
			lbCount.color = Color.white;
		}
	}
}
