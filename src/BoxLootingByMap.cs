using System.Collections.Generic;

/// <summary>The chest item table of one map.</summary>
public class BoxLootingByMap {
    public MAP_STATE mapState = MAP_STATE.NONE;
    public List<BoxLootingData> boxLootingDataList = new List<BoxLootingData>();
}
