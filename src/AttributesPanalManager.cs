/*
 * Attribute-point screen for the current character. It derives level and total points from
 * experience, shows the points spent on each stat, and lets the player spend or refund points.
 * LoadCharacter is the entry point: it fills each stat row with base values, then either
 * recomputes through UpdateCalculatePoint or, when the stored totals are missing or do not add up,
 * falls back to ResetCalculatePoint, which clears all spending and saves. PlusPoint and MinusPoint
 * only move the unused count, and SaveAttributePoint rebuilds the totals and persists them. The
 * character's dicAttributePoint in LocalData is the state these methods share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AttributesPanalManager : DefaultPanal
{
	/// <summary>
	/// Set in Awake so the panel can be reached statically.
	/// </summary>
	public static AttributesPanalManager instance;
	public Transform tfAttrubuteRoot;
	public GameObject objArrow;
	public UILabel lbCharacterName;
	public UILabel lbCharacterLv;
	public UILabel lbCharacterExp;
	public UISprite spCharacterExpBar;
	
	public UILabel lbCharacterAttributePoint;
	public UILabel lbPointName;
	/// <summary>
	/// Spend and refund buttons. SetPlusBtns shows or hides all of them together.
	/// </summary>
	public GameObject[] objUpAndDownBtnArr;
	[HideInInspector]
	public int curPoint;
	[HideInInspector]
	public int curTotalPoint;
	[HideInInspector]
	public const int maxPoint = 50;
	/// <summary>
	/// Stat rows in the child order of tfAttrubuteRoot. Indexes 0 to 7 map to HP, hunger, mental,
	/// damage, defense, crit, luck and evade, so the hierarchy must keep that order and hold at
	/// least eight rows.
	/// </summary>
	private List<AttributeInfoItem> attributeInfoItemArr = new List<AttributeInfoItem>();
	public UILabel lbReset;
	public UILabel lbOk;
	void Awake()
	{
		instance = this;
		for (int i = 0; i < this.tfAttrubuteRoot.childCount; i++)
		{
			attributeInfoItemArr.Add(this.tfAttrubuteRoot.GetChild(i).GetComponent <AttributeInfoItem>());
		}
		lbCharacterAttributePoint.text = curPoint.ToString ();
	}
	IEnumerator Start()
	{
		lbCharacterName.text = LocalData.curMyCharacterData.dpName;
		lbReset.text = LocalData.languagePack.commonDic ["reset"];
		lbOk.text = LocalData.languagePack.commonDic ["ok"];

        // LoadCharacter is deferred to the end of the first frame. It uses AttributesBtn.instance
        // and may save through XmlDataLoader.instance, both of which are set by other objects.
        yield return new WaitForEndOfFrame();
        LoadCharacter(LocalData.curCharacterIndex);
		this.lbPointName.text = LocalData.languagePack.commonDic ["extra_point"];
	}
	/// <summary>
	/// Mirrors the buttons' visibility, so MinusPoint re-shows them only after they were hidden.
	/// </summary>
	private bool ablePlusBtn = true;
	public void SetPlusBtns(bool value)
	{
		ablePlusBtn = value;
		for (int i = 0; i < objUpAndDownBtnArr.Length; i++)
		{
			if(value)
			{
				objUpAndDownBtnArr[i].SetActive(true);
			}
			else
			{
				objUpAndDownBtnArr[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Recomputes level and points from the character's experience and the spent points already
	/// stored, then refreshes the rows, labels, marker and arrow.
	/// </summary>
	private void UpdateCalculatePoint()
	{
		MyCharacterData myCharacterData = LocalData.myCharacterDataList [(int)LocalData.curCharacterIndex];
		int curExp = myCharacterData.curExp;
		
		int curLevel = 1;
		int experience = 0;
		int maxExperience = 0;
		// Walks the per-level experience thresholds, subtracting each one that is reached. Example
		// with thresholds 10, 20, 30 and 25 experience: 25 passes 10, leaving 15 at level 2; 15 is
		// below 20, so the bar shows 15/20. If experience passes every threshold, the level ends
		// at the list count plus one and both bar values stay 0.
		for (int i = 0; i < LocalData.expPointList.Count; i++)
		{
			if(curExp < LocalData.expPointList[i])
			{
				experience = curExp;
				maxExperience = LocalData.expPointList[i];
				break;
			}
			else
			{
				curExp -= LocalData.expPointList[i];
				curLevel ++;
			}
		}
		
		curTotalPoint = curLevel;
		int usedPoint = 0;
		
		int hpUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.HP];
		int hungerUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.HUNGER];
		int mentalUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.MENTAL];
		int dmgUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.DMG];
		int dfUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.DF];
		int critUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.CRIT];
		int luckUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.LUCK];
		int evadeUsedPoint = myCharacterData.dicAttributePoint[INFO_DISPLAY_STATE.EVADE];

        // Rows keep the base values that LoadCharacter set and only receive the spent count here.
        attributeInfoItemArr[0].SetValue(hpUsedPoint);
        attributeInfoItemArr[1].SetValue(hungerUsedPoint);
        attributeInfoItemArr[2].SetValue(mentalUsedPoint);
        attributeInfoItemArr[3].SetValue(dmgUsedPoint);
        attributeInfoItemArr[4].SetValue(dfUsedPoint);
        attributeInfoItemArr[5].SetValue(critUsedPoint);
        attributeInfoItemArr[6].SetValue(luckUsedPoint);
        attributeInfoItemArr[7].SetValue(evadeUsedPoint);

		usedPoint += hpUsedPoint;
		usedPoint += hungerUsedPoint;
		usedPoint += mentalUsedPoint;
		usedPoint += dmgUsedPoint;
		usedPoint += dfUsedPoint;
		usedPoint += critUsedPoint;
		usedPoint += luckUsedPoint;
		usedPoint += evadeUsedPoint;
		
		// Example: level 3 with 1 point in HP and 1 in luck leaves 1 unused.
		curPoint = curTotalPoint - usedPoint;
		
		// USED_POINT is not written here, so LoadCharacter's consistency check relies on the value
		// SaveAttributePoint stored.
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.TOTAL_POINT] = curTotalPoint;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.UNUSED_POINT] = curPoint;
		
		// Spending more points than the level grants, for example 4 spent at level 3, discards all
		// spending through a full reset, which also saves.
		if (curPoint < 0) {
			ResetCalculatePoint ();
			return;
		} else {
			// The marker on AttributesBtn and the arrow both signal that unused points remain.
			if(curPoint != 0)
			{
				AttributesBtn.instance.objMark.SetActive (true);
				objArrow.SetActive (true);
			}
			else
			{
				AttributesBtn.instance.objMark.SetActive (false);
				objArrow.SetActive (false);
			}
			
			lbCharacterLv.text = "lv " + curLevel.ToString ();
			if (curTotalPoint == maxPoint) {
				lbCharacterExp.text = "max";
				spCharacterExpBar.fillAmount = 1;
			} else {
				lbCharacterExp.text = experience.ToString () + "/" + maxExperience.ToString ();
				// The fill is experience over the current level's threshold, giving 15/20 = 0.75
				// in the example above.
				spCharacterExpBar.fillAmount = (float)experience / (float)maxExperience;
			}

			lbCharacterAttributePoint.text = curPoint.ToString ();
			
			// With nothing left to spend the buttons are hidden; otherwise their current
			// visibility is left unchanged.
			if(curPoint == 0)
			{
				SetPlusBtns(false);
				return;
			}
			
		}
	}
	
	// 기본 공식 스탯으로 초기화
	public void ResetCalculatePoint()
	{
		// Clears each stat's spent points and recomputes level and total from experience, with
		// every point unused. It then refreshes the rows, shows the buttons and saves. It reads
		// LocalData.curCharacterIndex rather than taking a parameter.
		MyCharacterData myCharacterData = LocalData.myCharacterDataList [(int)LocalData.curCharacterIndex];
		
		int curExp = myCharacterData.curExp;
		
		// curPoint and curLevel start at 1 and climb together, so after the loop the total, the
		// unused count and the level are equal; for example, level 4 gives 4 unused points.
		int curLevel = curPoint = 1;
		int experience = 0;
		int maxExperience = 0;
		for (int i = 0; i < LocalData.expPointList.Count; i++)
		{
			if(curExp < LocalData.expPointList[i])
			{
				experience = curExp;
				maxExperience = LocalData.expPointList[i];
				break;
			}
			else
			{
				curExp -= LocalData.expPointList[i];
				curPoint ++;
				curLevel ++;
			}
		}
		
		curTotalPoint = curPoint;
		
		// Base values are reloaded here because this public method can run without LoadCharacter
		// having set them first.
		attributeInfoItemArr[0].iValue = myCharacterData.maxHp;
		attributeInfoItemArr[1].iValue = myCharacterData.maxHunger;
		attributeInfoItemArr[2].iValue = myCharacterData.maxMental;
		attributeInfoItemArr[3].dmgArr = myCharacterData.dmg;
		attributeInfoItemArr[4].fValue = myCharacterData.df;
		attributeInfoItemArr[5].iValue = myCharacterData.crit;
		attributeInfoItemArr[6].iValue = myCharacterData.luck;
		attributeInfoItemArr[7].iValue = myCharacterData.evade;
		
		attributeInfoItemArr[0].SetValue(0);
		attributeInfoItemArr[1].SetValue(0);
		attributeInfoItemArr[2].SetValue(0);
		attributeInfoItemArr[3].SetValue(0);
		attributeInfoItemArr[4].SetValue(0);
		attributeInfoItemArr[5].SetValue(0);
		attributeInfoItemArr[6].SetValue(0);
		attributeInfoItemArr[7].SetValue(0);

		lbCharacterLv.text = "lv " + curLevel.ToString ();
		if (curTotalPoint == maxPoint) {
			lbCharacterExp.text = "max";
			spCharacterExpBar.fillAmount = 1;
		} else {
			lbCharacterExp.text = experience.ToString () + "/" + maxExperience.ToString ();
			spCharacterExpBar.fillAmount = (float)experience / (float)maxExperience;
		}
		lbCharacterAttributePoint.text = curPoint.ToString ();
		
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.HP] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.HUNGER] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.MENTAL] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.DMG] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.DF] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.CRIT] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.LUCK] = 0;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.EVADE] = 0;
		
		// After a reset, TOTAL equals UNUSED and USED is 0, which passes LoadCharacter's
		// consistency check.
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.TOTAL_POINT] = curTotalPoint;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.UNUSED_POINT] = curPoint;
		
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.USED_POINT] = 0;

		SetPlusBtns (true);
		XmlDataLoader.instance.SaveCurrentCharacterAttributeXml ();
	}
	
	/// <summary>
	/// Records the points spent on one stat for the current character. The totals are recomputed
	/// and stored only by SaveAttributePoint.
	/// </summary>
	public void UpdateAttributePoint (INFO_DISPLAY_STATE infoDisplayState, int point)
	{
		LocalData.myCharacterDataList [(int)LocalData.curCharacterIndex].dicAttributePoint [infoDisplayState] = point;
	}
	
	// 데이터 저장
	public void SaveAttributePoint()
	{
		// Sums the eight stats' spent points into USED_POINT and stores the in-memory
		// curTotalPoint and curPoint. LoadCharacter later checks that TOTAL equals USED plus
		// UNUSED against these values.
		MyCharacterData myCharacterData = LocalData.myCharacterDataList [(int)LocalData.curCharacterIndex];
		int usedPoint = 0;
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.HP];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.HUNGER];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.MENTAL];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.DMG];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.DF];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.CRIT];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.LUCK];
		usedPoint += myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.EVADE];
		
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.TOTAL_POINT] = curTotalPoint;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.UNUSED_POINT] = curPoint;
		myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.USED_POINT] = usedPoint;
		
		// Only turns the marker and arrow on; turning them off is left to UpdateCalculatePoint.
		if (curPoint != 0) {
			AttributesBtn.instance.objMark.SetActive (true);
			objArrow.SetActive(true);
		} 
		
		XmlDataLoader.instance.SaveCurrentCharacterAttributeXml ();
	}
	
	/// <summary>
	/// Shows the given character's name, base stats and image, then chooses how to compute points.
	/// Reset and update read LocalData.curCharacterIndex rather than this argument, so that index
	/// should already point at the same character.
	/// </summary>
	public void LoadCharacter (CHARACTER_INDEX characterIndex)
	{
		MyCharacterData myCharacterData = LocalData.myCharacterDataList [(int)characterIndex];
		
		lbCharacterName.text = myCharacterData.dpName;
		
		attributeInfoItemArr[0].iValue = myCharacterData.maxHp;
		attributeInfoItemArr[1].iValue = myCharacterData.maxHunger;
		attributeInfoItemArr[2].iValue = myCharacterData.maxMental;
		attributeInfoItemArr[3].dmgArr = myCharacterData.dmg;
		attributeInfoItemArr[4].fValue = myCharacterData.df;
		attributeInfoItemArr[5].iValue = myCharacterData.crit;
		attributeInfoItemArr[6].iValue = myCharacterData.luck;
		attributeInfoItemArr[7].iValue = myCharacterData.evade;

		AttributesBtn.instance.SetImage(characterIndex);

		// A total of 0 means points were never computed, because a computed total is at least 1
		// when the level starts at 1.
		if (myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.TOTAL_POINT] == 0) 
		{
			ResetCalculatePoint ();
			AttributesBtn.instance.objMark.SetActive (true);
			objArrow.SetActive (true);
			return;
		}
		// Stored totals that do not add up, for example a total of 5 with 2 used and 2 unused, are
		// discarded by a reset.
		if (myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.TOTAL_POINT] != 
		    myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.USED_POINT] + myCharacterData.dicAttributePoint [INFO_DISPLAY_STATE.UNUSED_POINT])
		{
			ResetCalculatePoint ();
			AttributesBtn.instance.objMark.SetActive (true);
			objArrow.SetActive (true);
			return;
		}
		
		// The data is consistent, so points are recomputed from current experience, which also
		// picks up any level gained since the last save.
		UpdateCalculatePoint ();
	}
	public void PlusPoint()
	{
		// Spends one point in the display only; stored values change through UpdateAttributePoint
		// and SaveAttributePoint.
		this.curPoint --;
		lbCharacterAttributePoint.text = curPoint.ToString ();
		
		if(curPoint == 0)
		{
			SetPlusBtns(false);
		}
	}
	
	/// <summary>
	/// Refunds one point and brings back the plus buttons that the last point hid. This method
	/// does not cap curPoint at curTotalPoint.
	/// </summary>
	public void MinusPoint()
	{
		this.curPoint ++;
		lbCharacterAttributePoint.text = curPoint.ToString ();
		
		if(!ablePlusBtn)
		{
			SetPlusBtns(true);
		}
	}
	/// <summary>
	/// Opening also hides the confirm menu. Because the method is declared with new, this runs only
	/// when In is called through this type.
	/// </summary>
	public new void In ()
	{
		base.In ();
		DefaultComfirmPanalManager.instance.MenuOut ();
	}
	
	/// <summary>
	/// Closing brings the confirm menu back. Like In, this hides the base member rather than
	/// overriding it.
	/// </summary>
	public new void Out ()
	{
		
		
		base.Out ();
		DefaultComfirmPanalManager.instance.MenuIn ();
	}
}
