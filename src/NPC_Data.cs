using System.Collections.Generic;

/// <summary>A trader NPC: its trades and what it asks for in its give event.</summary>
public class NPC_Data {
    public NPC_INDEX index = NPC_INDEX.NONE;
    public int maxHp;
    public int hp;
    public bool isDead;
    public int curTier;
    public List<NPC_TradeData> tradeDataList = new List<NPC_TradeData>();
    public List<NPC_TradeUpgradeData> tradeUpgradeDataList = new List<NPC_TradeUpgradeData>();
}
