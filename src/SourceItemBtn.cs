using UnityEngine;

//재료 아이템 버튼
/// <summary>
/// A cost row (blueprints, repair, upgrade, NPC requests, tool costs): the item, the amount
/// needed and the amount held, in red when short. In the tool popup it is also a pick: a tap
/// offers its item for planting (ToolMenuPopPanalManager.ClickedScrollViewSourceItemBtn).
/// </summary>
public class SourceItemBtn : MonoBehaviour
{
	public UISprite spImg;
	public UILabel lbName;
	public UILabel lbCount;
	public UILabel lbMaxCount;

	/// <summary>
	/// Set only for the tool popup's plantable items.
	/// </summary>
	[HideInInspector]
	public ItemDataByTool ItemDataByTool;

	/// <summary>
	/// isLack marks the row red. Backpack, workbench and cooking pot rows show the level needed.
	/// </summary>
	public void SetItem(Item item, bool isLack)
	{
		UIAtlas atlas = AtlasManager.instance.GetAtlas(item.name);
		if (atlas != null)
		{
			spImg.atlas = atlas;
		}
		spImg.spriteName = item.name;

		lbName.text = LocalData.languagePack.itemDic[item.itemIndex];

		if (item.itemIndex == ITEM_INDEX.BACKPACK || item.itemIndex == ITEM_INDEX.WORKBENCH || item.itemIndex == ITEM_INDEX.COOKINGPOT)
		{
			switch (LocalData.curLanguage)
			{
				case SystemLanguage.Korean:
					lbCount.text = item.reqTier.ToString() + " 레벨";
					break;
				default:
					lbCount.text = "lv " + item.reqTier.ToString();
					break;
			}
		}
		else
		{
			lbCount.text = item.count.ToString();
		}

		lbCount.color = isLack ? Color.red : Color.white;
		lbMaxCount.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows how many the player holds beside the amount needed.
	/// </summary>
	public void ItemMaxCountUpdate(int cnt, bool isLack)
	{
		lbMaxCount.gameObject.SetActive(true);
		lbMaxCount.text = cnt.ToString();
		lbMaxCount.color = isLack ? Color.red : Color.white;
	}

	/// <summary>
	/// ItemDataByTool must be set first; it holds the amount owned and the amount one planting takes.
	/// </summary>
	public void SetItemBytool(Item item)
	{
		bool isLack = ItemDataByTool.count < ItemDataByTool.maxCount;

		SetItem(item, isLack);
		ItemMaxCountUpdate(ItemDataByTool.count, isLack);
	}

	public void Reset()
	{
		ItemDataByTool = null;
		lbCount.text = string.Empty;
		lbMaxCount.text = string.Empty;
	}

	void OnClick()
	{
		if (ItemDataByTool == null)
			return;

		ToolMenuPopPanalManager.instance.ClickedScrollViewSourceItemBtn(ItemDataByTool, transform);
	}
}
