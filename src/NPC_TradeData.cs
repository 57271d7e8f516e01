using System.Collections.Generic;

/// <summary>One group of an NPC's trades.</summary>
public class NPC_TradeData {
    public List<NPC_TradeItemData> tradeItemDataList = new List<NPC_TradeItemData>();
}
