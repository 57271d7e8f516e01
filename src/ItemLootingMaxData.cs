/// <summary>Sum of a map's chest item weights (the roll range for that map).</summary>
public class ItemLootingMaxData {
    public MAP_STATE mapState = MAP_STATE.NONE;
    public int value;
}
