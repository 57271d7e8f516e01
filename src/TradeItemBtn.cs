using UnityEngine;

//흥정 아이템 버튼
/// <summary>
/// One barter offer of the visiting NPC: the item received for one of the trade item. A tap shows
/// both and opens the barter confirm under the button.
/// </summary>
public class TradeItemBtn : MonoBehaviour
{
	public UISprite spImg;
	public UISprite spBg;
	public UISprite spFocus;
	public UISprite spTradeImg;
	public UILabel lbName;

	Item item;
	Item tradeItem;

	/// <summary>
	/// Other boxes and confirm panels close on press down, as on the blueprint buttons.
	/// </summary>
	void OnPress(bool press)
	{
		if (press == true)
		{
			ItemEatPanalManager.instance.Out();
			ItemEquipPanalManager.instance.Out();
			ItemMaterialPanalManager.instance.Out();
			LivingThingsPanalManager.instance.Out();

			MixedItemConfirmPanalManager.instance.Cancel();
			TradeItemConfirmPanalManager.instance.Cancel();

			ItemPanalManager.instance.OutAllCurrentItem();
		}
	}

	void OnClick()
	{
		if (item == null || tradeItem == null)
			return;

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ITEM_CLICK);

		ItemPanalManager.instance.OutAllCurrentItem();
		ItemPanalManager.instance.SetCurrentTradeItem(gameObject);

		// The cost row shows the trade item, red when none is held.
		ItemPanalManager.instance.UpdateBluePrintItemByTrade(item, tradeItem, false);
		ItemPanalManager.instance.UpdateItemOnDisplayByBarter(tradeItem, item);

		TradeItemConfirmPanalManager.instance.item = item;
		TradeItemConfirmPanalManager.instance.tradeItem = tradeItem;
		TradeItemConfirmPanalManager.instance.In();
		TradeItemConfirmPanalManager.instance.SetPosition(transform.position);

		InFocus();
	}

	void InFocus()
	{
		spFocus.enabled = true;
	}

	public void OutFocus()
	{
		spFocus.enabled = false;
	}

	public void SetItem(Item item, PANAL_STATE panalState)
	{
		this.item = item;

		UIAtlas atlas = AtlasManager.instance.GetAtlas(item.name);
		if (atlas != null)
		{
			spImg.atlas = atlas;
		}
		spImg.spriteName = item.name;

		lbName.text = LocalData.languagePack.itemDic[item.itemIndex];
		spBg.color = LocalData.instance.GetItemOutLineColor(item.itemCategory);
	}

	/// <summary>
	/// name is the item given for this offer.
	/// </summary>
	public void SetTradeItem(string name)
	{
		tradeItem = new Item(LocalData.instance.GetItemIndexToName(name), name, 1);

		UIAtlas atlas = AtlasManager.instance.GetAtlas(name);
		if (atlas != null)
		{
			spTradeImg.atlas = atlas;
		}
		spTradeImg.spriteName = name;
	}
}
