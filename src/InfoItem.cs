using UnityEngine;

/// <summary>
/// One stat icon of the item info view: what an item changes (hp, hunger, mental, damage,
/// defence, crit, luck, accuracy, evade) with its signed value, or a buff it gives or cures.
/// For a barter it shows one of the two items instead.
/// </summary>
public class InfoItem : MonoBehaviour
{
	public UISprite spIcon;
	public UILabel lbValue;

	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	/// <summary>
	/// A buff line shows its icon only; a stat line its signed value, or a damage range.
	/// </summary>
	public void SetValue(InfoDisplayData data, ITEM_DATA_CATEGORY category)
	{
		if (data.buffKind != BUFF_KIND.NONE)
		{
			SetIcon(data.buffKind.ToString().ToLower());
			lbValue.text = string.Empty;
			return;
		}

		SetIcon("info_" + data.infoDisplayState.ToString().ToLower());

		float sign;
		if (data.fArrValue != null)
		{
			lbValue.text = string.Format("{0:f1}", data.fArrValue[0]) + " - " + string.Format("{0:f1}", data.fArrValue[1]);
			sign = data.fArrValue[1];
		}
		else if (data.infoDisplayState == INFO_DISPLAY_STATE.DF)
		{
			lbValue.text = (data.fValue > 0 ? "+" : "") + string.Format("{0:f1}", data.fValue);
			sign = data.fValue;
		}
		else
		{
			lbValue.text = (data.iValue > 0 ? "+" : "") + data.iValue.ToString();
			sign = data.iValue;
		}

		lbValue.color = sign < 0 ? Color.red : Color.green;
	}

	public void SetValue(Item item)
	{
		SetIcon(item.name);
		lbValue.text = LocalData.languagePack.itemDic[item.itemIndex];
		lbValue.color = Color.white;
	}

	void SetIcon(string spriteName)
	{
		UIAtlas atlas = AtlasManager.instance.GetAtlas(spriteName);
		if (atlas != null)
		{
			spIcon.atlas = atlas;
		}
		spIcon.spriteName = spriteName;
	}
}
