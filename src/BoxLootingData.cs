/// <summary>
/// One weighted row of a looting table: an item name (ITEM) or a monster name (monster
/// categories), and its weight.
/// </summary>
public class BoxLootingData {
    public string name;
    public BOX_LOOTING_CATEGORY category = BOX_LOOTING_CATEGORY.NONE;
    public int value;
}
