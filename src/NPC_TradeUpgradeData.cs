using System.Collections.Generic;

/// <summary>Items an NPC asks the player to give (item name to count).</summary>
public class NPC_TradeUpgradeData {
    public Dictionary<string, int> dicData = new Dictionary<string, int>();
}
