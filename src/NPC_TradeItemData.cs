using System.Collections.Generic;

/// <summary>
/// An item an NPC gives (index) and the items it accepts for it: one trade button per key, the
/// value being how many of that item the trade takes.
/// </summary>
public class NPC_TradeItemData {
    public ITEM_INDEX index = ITEM_INDEX.NONE;
    public Dictionary<string, int> dicData = new Dictionary<string, int>();
}
