/// <summary>An item name and a count (a character's start pack entry).</summary>
public class ItemData {
    public string name;
    public int count;
}
