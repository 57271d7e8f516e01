/*
 * Represents one product slot in the shop grid. SetItem binds an Item, picks the atlas holding its
 * sprite, sets its localised name and assigns its gem price. A click marks the slot as current,
 * hands the item to the confirm popup, places that popup next to the slot, updates the display and
 * shows the focus sprite. Pressing a slot first closes the open popup and unfocuses the previously
 * current slot.
 */
using UnityEngine;

public class JOMT_ItemBtn : MonoBehaviour {

	public UISprite spImg;
	public UISprite spFocus;
	public UISprite spImgBgOut;
	public UILabel lbGemLabel;
	public UILabel lbName;

	/// <summary>
	/// Set by SetPrice and copied into item.gemPrice.
	/// </summary>
	[HideInInspector]
	public int gemPrice;

	/// <summary>
	/// Assigned only by SetItem. OnClick and SetPrice read it, so SetItem must run first.
	/// </summary>
	private Item item;

	/// <summary>
	/// On press, the previous popup and the current slot's focus are cleared before OnClick sets up
	/// the new ones.
	/// </summary>
	void OnPress( bool press ) {
		if ( press ) {
			JOMT_ItemConfirmPanalManager.instance.Out();
			JOMT_PanalManager.instance.OutCurrentJOMT_Item();
		}
	}

	void OnClick() {
		GameManager.instance.RobbyBtnOverlapController( true );
		JOMT_PanalManager.instance.SetCurrentJOMT_Item( this.gameObject );

		JOMT_ItemConfirmPanalManager.instance.item = this.item;
		JOMT_ItemConfirmPanalManager.instance.In();
		MonoSingleton<AudioManager>.instance.OneShot( SOUND_ONESHOT.ITEM_CLICK );

		// Finds this slot's index among its siblings by name and takes the column as index mod 5.
		// For example, index 10 gives column 0 (first), index 14 gives column 4 (last) and index 7
		// gives column 2 (neither). With duplicate names, the first sibling that matches decides.
		int i = -3;
		bool isFirst = false;
		bool isLast = false;
		for ( i = 0; i < this.transform.parent.childCount; i++ ) {
			if ( this.transform.parent.GetChild( i ).name.CompareTo( this.name ) == 0 ) {
				if ( i % 5 == 0 ) {
					isFirst = true;
				}
				else if ( i % 5 == 4 ) {
					isLast = true;
				}
				break;
			}
		}
		JOMT_ItemConfirmPanalManager.instance.In();
		JOMT_ItemConfirmPanalManager.instance.item = this.item;
		// The popup position is the slot's world position, moved 0.1 right for the first column or
		// 0.1 left for the last. Middle columns keep the slot's x.
		Vector3 pos = this.transform.position;
		if ( isFirst ) {
			pos.x += 0.1f;
		}
		else if ( isLast ) {
			pos.x -= 0.1f;
		}
		JOMT_ItemConfirmPanalManager.instance.SetPosition( pos );

		JOMT_PanalManager.instance.UpdateItemOnDisplay( this.item );

		// Focus is turned on last. The OutCurrentJOMT_Item call in OnPress is what turns off the
		// previously focused slot.
		InFocus();
	}

	private void InFocus() {
		this.spFocus.enabled = true;
	}

	public void OutFocus() {
		this.spFocus.enabled = false;
	}

	/// <summary>
	/// Each atlas is checked in turn, and any later match overwrites an earlier one. A name found
	/// in both defaultAtlas and foodAndequipmentAtlas01 therefore ends up on
	/// foodAndequipmentAtlas01. If no atlas lists the name, spImg keeps its current atlas.
	/// </summary>
	public void SetItem( Item item ) {
		this.item = item;
		string name = item.name;
		var listOfSprites = AtlasManager.instance.defaultAtlas.GetListOfSprites();

		if (listOfSprites.Contains(name))
		{
			this.spImg.atlas = AtlasManager.instance.defaultAtlas;
		}
		listOfSprites = AtlasManager.instance.defaultAtlas01.GetListOfSprites();
		if (listOfSprites.Contains(name))
		{
			this.spImg.atlas = AtlasManager.instance.defaultAtlas01;
		}
		listOfSprites = AtlasManager.instance.UI_Atlas00.GetListOfSprites();
		if (listOfSprites.Contains(name))
		{
			this.spImg.atlas = AtlasManager.instance.UI_Atlas00;
		}
		listOfSprites = AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites();
		if (listOfSprites.Contains(name))
		{
			this.spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas;
		}
		listOfSprites = AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites();
		if (listOfSprites.Contains(name))
		{
			this.spImg.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
		}
		this.spImg.spriteName = item.name;

		// The name label comes from the language pack's item dictionary, keyed by itemIndex.
		this.lbName.text = LocalData.languagePack.itemDic[ item.itemIndex ];
		SetPrice();
	}

	/// <summary>
	/// Maps itemIndex to a fixed gem price, for example LOG 5, ROPE 7, MEAT 12, YELLOW_STONE 25 or
	/// SOUL_STONE 50. An index not listed keeps the gemPrice already held by this component. The
	/// result is written to the item as well as to the label.
	/// </summary>
	private void SetPrice() {
		switch ( this.item.itemIndex ) {
			case ITEM_INDEX.LOG:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.STONE:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.GRASS:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.BRANCH:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.ROPE:
				this.gemPrice = 7;
				break;
			case ITEM_INDEX.TWINE:
				this.gemPrice = 7;
				break;
			case ITEM_INDEX.BOARDS:
				this.gemPrice = 7;
				break;
			case ITEM_INDEX.STONE_BLOCK:
				this.gemPrice = 7;
				break;
			case ITEM_INDEX.BERRY:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.POTATO:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.CORN:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.WHEAT:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.HONEY:
				this.gemPrice = 10;
				break;
			case ITEM_INDEX.RED_MUSHROOM:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.BLUE_MUSHROOM:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.YELLOW_MUSHROOM:
				this.gemPrice = 10;
				break;
			case ITEM_INDEX.GREEN_MUSHROOM:
				this.gemPrice = 10;
				break;
			case ITEM_INDEX.VIOLET_MUSHROOM:
				this.gemPrice = 10;
				break;
			case ITEM_INDEX.POISON:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.HERB:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.MOLD:
				this.gemPrice = 5;
				break;
			case ITEM_INDEX.SMALL_MEAT:
				this.gemPrice = 7;
				break;
			case ITEM_INDEX.MEAT:
				this.gemPrice = 12;
				break;
			case ITEM_INDEX.MONSTER_MEAT:
				this.gemPrice = 12;
				break;
			case ITEM_INDEX.BONE:
				this.gemPrice = 12;
				break;
			case ITEM_INDEX.FUR:
				this.gemPrice = 12;
				break;
			case ITEM_INDEX.GHOST_TEETH:
				this.gemPrice = 18;
				break;
			case ITEM_INDEX.WOLF_TEETH:
				this.gemPrice = 12;
				break;
			case ITEM_INDEX.RED_STONE:
				this.gemPrice = 18;
				break;
			case ITEM_INDEX.YELLOW_STONE:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.CERAMIC:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.BAGUETTE:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.BEER:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.WHISKY:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.WINE:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.ROLAND_JERKY:
				this.gemPrice = 25;
				break;
			case ITEM_INDEX.ROLAND_STEEL:
				this.gemPrice = 38;
				break;
			case ITEM_INDEX.SOUL_STONE:
				this.gemPrice = 50;
				break;
		}
		this.item.gemPrice = this.gemPrice;
		this.lbGemLabel.text = this.gemPrice.ToString();
		// The outline colour depends on the item's category, not its index.
		this.spImgBgOut.color = LocalData.instance.GetItemOutLineColor( this.item.itemCategory );
	}

	public Item GetItem() {
		return this.item;
	}
}
