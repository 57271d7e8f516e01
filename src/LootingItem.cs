/// <summary>One entry of a monster's loot list: the item name and how many it drops.</summary>
public class LootingItem {
    public string name;
    public int value;
}
