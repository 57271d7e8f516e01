using System;
using System.Collections.Generic;

/// <summary>
/// A playable character. The list entries in LocalData.myCharacterDataList hold the base stats,
/// scripts, start pack and spent attribute points; curMyCharacterData also carries the running
/// hp/hunger/mental and what worn equipment adds (add*/added*).
/// The GetMax*/GetCur* values are base + equipment + spent points × the per-point amount in
/// LocalData.attributeInfoHashTable. Buffs are applied by the callers on top of these.
/// </summary>
public class MyCharacterData {
    public string name = string.Empty;
    public string dpName = string.Empty;

    public float hp;
    public int maxHp;
    public int hunger;
    public int maxHunger;
    public int mental;
    public int maxMental;

    public float[] dmg = new float[2];
    public int crit;
    public int luck;
    public int acc;
    public int evade;
    public float df;

    public int curExp;
    public int reqExpPoint;

    public int addAcc;
    public int addCrit;
    public int addEvade;
    public int addLuck;
    public float[] addedDmg = new float[2];
    public float addedDf;
    public int addedHp;
    public int addedHunger;
    public int addedMental;

    public List<BuffInfo> buffList = new List<BuffInfo>();
    public List<string> scripts = new List<string>();
    public List<ItemData> startPackData = new List<ItemData>();
    public Dictionary<INFO_DISPLAY_STATE, int> dicAttributePoint = new Dictionary<INFO_DISPLAY_STATE, int>();

    public MyCharacterData() {
        INFO_DISPLAY_STATE[] keys = {
            INFO_DISPLAY_STATE.HP, INFO_DISPLAY_STATE.HUNGER, INFO_DISPLAY_STATE.MENTAL,
            INFO_DISPLAY_STATE.DMG, INFO_DISPLAY_STATE.DF, INFO_DISPLAY_STATE.CRIT,
            INFO_DISPLAY_STATE.LUCK, INFO_DISPLAY_STATE.EVADE,
            INFO_DISPLAY_STATE.TOTAL_POINT, INFO_DISPLAY_STATE.UNUSED_POINT, INFO_DISPLAY_STATE.USED_POINT
        };
        foreach (INFO_DISPLAY_STATE key in keys) {
            dicAttributePoint[key] = 0;
        }
    }

    public int GetMaxHp() {
        return maxHp + addedHp + (int)PointBonus(INFO_DISPLAY_STATE.HP);
    }

    public int GetMaxHunger() {
        return maxHunger + addedHunger + (int)PointBonus(INFO_DISPLAY_STATE.HUNGER);
    }

    public int GetMaxMental() {
        return maxMental + addedMental + (int)PointBonus(INFO_DISPLAY_STATE.MENTAL);
    }

    /// <summary>A new [min, max] array each call, so callers may scale it.</summary>
    public float[] GetRealDamage() {
        float bonus = PointBonus(INFO_DISPLAY_STATE.DMG);
        return new float[] { dmg[0] + addedDmg[0] + bonus, dmg[1] + addedDmg[1] + bonus };
    }

    public int GetCurAcc() {
        return acc + addAcc;
    }

    public int GetCurCrit() {
        return crit + addCrit + (int)PointBonus(INFO_DISPLAY_STATE.CRIT);
    }

    public float GetCurDf() {
        return df + addedDf + PointBonus(INFO_DISPLAY_STATE.DF);
    }

    public int GetCurEvade() {
        return evade + addEvade + (int)PointBonus(INFO_DISPLAY_STATE.EVADE);
    }

    public int GetCurLuck() {
        return luck + addLuck + (int)PointBonus(INFO_DISPLAY_STATE.LUCK);
    }

    /// <summary>
    /// Spent points × per-point amount. The points live on the list entry with this name
    /// (curMyCharacterData has none of its own).
    /// </summary>
    private float PointBonus(INFO_DISPLAY_STATE state) {
        Dictionary<INFO_DISPLAY_STATE, int> points = dicAttributePoint;
        MyCharacterData entry = LocalData.myCharacterDataList.Find(value => value.name == name);
        if (entry != null) {
            points = entry.dicAttributePoint;
        }

        int point;
        object perPoint = LocalData.attributeInfoHashTable[state];
        if (perPoint == null || !points.TryGetValue(state, out point)) {
            return 0f;
        }
        // Round to 1/1000 so 0.2 × 5 gives exactly 1.
        return (float)Math.Round(point * Convert.ToDouble(perPoint), 3);
    }
}
