using UnityEngine;

/// <summary>
/// Condition of each equipped piece (helmet, armor, right-hand weapon, clothes, torch) as a
/// percentage beside its icon, coloured like the repair panel: fine, low or damaged by
/// ShareInternalDataManager's lowValue and demagedValue. An empty slot hides its row.
/// </summary>
public class EquipmentStateUI : MonoSingleton<EquipmentStateUI>
{
	public UISprite spHelmet;
	public UILabel lbHelmet;
	public UISprite spArmor;
	public UILabel lbArmor;
	public UISprite spRightWeapon;
	public UILabel lbRightWeapon;
	public UISprite spCloth;
	public UILabel lbCloth;
	public UISprite spTorch;
	public UILabel lbTorch;

	public void CheckAll()
	{
		CheckHelmet();
		CheckArmor();
		CheckRightWeapon();
		CheckCloth();
		CheckTorch();
	}

	public void CheckHelmet()
	{
		Check(LocalData.HeadSlot, spHelmet, lbHelmet);
	}

	public void CheckArmor()
	{
		Check(LocalData.BodySlot, spArmor, lbArmor);
	}

	public void CheckRightWeapon()
	{
		Check(LocalData.HandSlot, spRightWeapon, lbRightWeapon);
	}

	public void CheckCloth()
	{
		Check(LocalData.clothesSlot, spCloth, lbCloth);
	}

	public void CheckTorch()
	{
		Check(LocalData.activeSlot, spTorch, lbTorch);
	}

	/// <summary>
	/// Same whole percentage and bands as EquipmentRepairPanalManager: 30 of 40 shows 75%.
	/// </summary>
	private void Check(EquipmentData data, UISprite spIcon, UILabel lbCondition)
	{
		bool equiped = data != null;
		spIcon.gameObject.SetActive(equiped);
		lbCondition.gameObject.SetActive(equiped);

		if (!equiped)
			return;

		spIcon.spriteName = data.name;

		int condition = data.max_condition > 0 ? Mathf.RoundToInt(data.condition * 100 / data.max_condition) : 0;
		lbCondition.text = condition.ToString() + "%";

		if (ShareInternalDataManager.instance.lowValue * 100f <= condition)
			lbCondition.color = ShareInternalDataManager.instance.fineColor;
		else if (ShareInternalDataManager.instance.demagedValue * 100f < condition)
			lbCondition.color = ShareInternalDataManager.instance.lowColor;
		else
			lbCondition.color = ShareInternalDataManager.instance.demagedColor;
	}
}
