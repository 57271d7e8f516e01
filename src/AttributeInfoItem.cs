/*
 * One row of the attribute allocation panel, holding how many points the player put into a single
 * attribute and showing the resulting stat. Plus and minus clicks move points between this row and
 * the shared pool on AttributesPanalManager. Each change runs UpdateValue, which adds the
 * per-point bonus from LocalData.attributeInfoHashTable to the base value and reports the new
 * count back to the panel. The base values iValue, fValue or dmgArr must be set before SetValue or
 * a click, since UpdateValue reads them.
 */
using UnityEngine;

public class AttributeInfoItem : MonoBehaviour {
    public UILabel lbAttributeValue;

	public GameObject objMinus;
	public UILabel lbPointValue;
	public GameObject objPlus;

	public UILabel lbName;

	public INFO_DISPLAY_STATE infoDisplayState;

	/// <summary>
	/// Per-row cap: SetValue and ClickPlus both keep point within 0 to 20.
	/// </summary>
	private const int maxPoint = 20;

	[HideInInspector]
	public int point, iValue;

	[HideInInspector]
	public float fValue;

	[HideInInspector]
	public float[] dmgArr = new float[2];

	void Start() {
		// The enum name, lowercased, is the key into the localized common dictionary.
		lbName.text = LocalData.languagePack.commonDic[infoDisplayState.ToString().ToLower()];
	}

	public void SetValue(int value) {
		// Values out of range are ignored, and the previous point and label stay as they were.
		if (0 <= value && value <= maxPoint) {
			this.point = value;
			lbPointValue.text = point.ToString();
			UpdateValue();
		} else {
			return;
		}
	}

	public void ClickPlus() {
		// A point is added only while this row is under the cap and the panel's pool still has one
		// to give.
		if (point >= maxPoint || AttributesPanalManager.instance.curPoint <= 0) {
			return;
		}

		point++;
        lbPointValue.text = point.ToString();

		AttributesPanalManager.instance.PlusPoint();

		// Any allocation hides the panel's guide arrow.
		if (AttributesPanalManager.instance.objArrow.activeSelf) {
			AttributesPanalManager.instance.objArrow.SetActive(false);
		}

		UpdateValue();

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ATTRIUBUTE_CLICK);
    }

	public void ClickMinus() {
		// Minus has no pool check, and the point goes back to the panel through MinusPoint.
		if (point <= 0) {
			return;
		}

		point--;
        lbPointValue.text = point.ToString();
		
		AttributesPanalManager.instance.MinusPoint();

		if (AttributesPanalManager.instance.objArrow.activeSelf) {
			AttributesPanalManager.instance.objArrow.SetActive(false);
		}

		UpdateValue();

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.ATTRIUBUTE_CLICK);
    }

	public void UpdateValue() {
        float[] arrF = new float[2];
        int tmpValue = 0; //mental, hp, hunger, crit, luck, evade(dodge)
        float tmpFloatValue = 0.0f; //dmg, df(deffence)

        // Each integer case shows the base plus point times the per-point amount; for example, 3
        // points at 5 per point on a base of 100 shows 115.
        switch (infoDisplayState) {
            case INFO_DISPLAY_STATE.HP:
                tmpValue = point * (int)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpValue += iValue;
                lbAttributeValue.text = tmpValue.ToString();
                break;
            case INFO_DISPLAY_STATE.HUNGER:
                tmpValue = point * (int)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpValue += iValue;
                lbAttributeValue.text = tmpValue.ToString();
                break;
            case INFO_DISPLAY_STATE.MENTAL:
                tmpValue = point * (int)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpValue += iValue;
                lbAttributeValue.text = tmpValue.ToString();
                break;

            // Damage is a range, and the same bonus is added to both ends: a base of 4.0 to 6.0
            // with 2 points at 0.5 shows 5.0 - 7.0.
            case INFO_DISPLAY_STATE.DMG:
                tmpFloatValue = point * (float)LocalData.attributeInfoHashTable[infoDisplayState];
                arrF[0] = dmgArr[0] + tmpFloatValue;
                arrF[1] = dmgArr[1] + tmpFloatValue;
                lbAttributeValue.text = string.Format("{0:f1}", arrF[0])
                        + " - "
                        + string.Format("{0:f1}", arrF[1]);
                break;
            // Defence uses the float base fValue and shows one decimal place.
            case INFO_DISPLAY_STATE.DF:
                tmpFloatValue = point * (float)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpFloatValue += fValue;
                lbAttributeValue.text = string.Format("{0:f1}", tmpFloatValue);
                break;

            case INFO_DISPLAY_STATE.CRIT:
                tmpValue = point * (int)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpValue += iValue;
                lbAttributeValue.text = tmpValue.ToString();
                break;
            case INFO_DISPLAY_STATE.LUCK:
                tmpValue = point * (int)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpValue += iValue;
                lbAttributeValue.text = tmpValue.ToString();
                break;
            case INFO_DISPLAY_STATE.EVADE:
                tmpValue = point * (int)LocalData.attributeInfoHashTable[infoDisplayState];
                tmpValue += iValue;
                lbAttributeValue.text = tmpValue.ToString();
                break;
        }

		// Runs on every update, SetValue included, so the panel always holds this row's current
		// count.
		AttributesPanalManager.instance.UpdateAttributePoint(infoDisplayState, point);
    }
}
