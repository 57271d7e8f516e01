using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tool placed on a base slot: its type, slot index, tier and planted slots (slot 0 always
/// exists). MaxGrowthTurn gives the growth time per TOOL_TYPE.
/// </summary>
public class ToolData {
    public static int[] MaxGrowthTurn = new int[] { 6, 3, 4, 5, 0, 0 };   // BEEHIVE, TRAP, DRYING_RACK, FARM, BASE, NONE

    public TOOL_TYPE toolType = TOOL_TYPE.NONE;
    public int clickedToolBtnIndex;
    public int tier;
    public List<PlantedData> plantedDataList = new List<PlantedData>();

    public ToolData() {
    }

    /// <summary>
    /// A new tool. Anything given as plantedItem (the beehive's honey) starts growing at once.
    /// </summary>
    public ToolData(TOOL_TYPE toolType, int clickedToolBtnIndex, ITEM_INDEX plantedItem) {
        this.toolType = toolType;
        this.clickedToolBtnIndex = clickedToolBtnIndex;

        PlantedData plantedData = new PlantedData();
        if (plantedItem != ITEM_INDEX.NONE) {
            plantedData.plantedItemIndex = plantedItem;
            plantedData.remainGrowthTurn = MaxGrowthTurn[(int)toolType];
            plantedData.slotLock = true;
        }
        plantedDataList.Add(plantedData);
    }

    public void Print() {
        string text = "ToolData " + toolType + " slot=" + clickedToolBtnIndex + " tier=" + tier;
        foreach (PlantedData value in plantedDataList) {
            text += " [" + value.slot + ":" + value.plantedItemIndex + " turn=" + value.remainGrowthTurn + " lock=" + value.slotLock + "]";
        }
        Debug.Log(text);
    }
}
