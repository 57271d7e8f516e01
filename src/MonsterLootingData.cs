using System.Collections.Generic;

/// <summary>What a monster can drop (name is the monster name).</summary>
public class MonsterLootingData {
    public string name = string.Empty;
    public List<LootingItem> lootingItemList = new List<LootingItem>();
}
