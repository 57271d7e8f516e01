/// <summary>
/// An item as buttons show it: index, name, count, and for equipment its native_id. reqTier is the
/// level a recipe or upgrade needs (-1 when not relevant). Category and description are looked up
/// from the index.
/// </summary>
public class Item {
    public ITEM_INDEX itemIndex;
    public string name;
    public int count;
    public int native_id = -1;
    public int reqTier = -1;
    public ITEM_DATA_CATEGORY itemCategory = ITEM_DATA_CATEGORY.ETC;
    public ROBBY_OBJECT_INDEX robbyObjectIndex;
    public string description = string.Empty;
    public int gemPrice;
    public bool bObjLock;

    public Item(ITEM_INDEX itemIndex, string name, int count) {
        this.itemIndex = itemIndex;
        this.name = name;
        this.count = count;

        if (LocalData.instance != null) {
            itemCategory = LocalData.instance.GetItemCatagoryToIndex(itemIndex);
        }

        // The item's display text doubles as its description; the name is the fallback.
        string text;
        if (LocalData.languagePack != null && LocalData.languagePack.itemDic != null
            && LocalData.languagePack.itemDic.TryGetValue(itemIndex, out text)) {
            description = text;
        } else if (name != null) {
            description = name.Replace('_', ' ');
        }
    }

    public Item(ITEM_INDEX itemIndex, string name, int count, int reqTier) : this(itemIndex, name, count) {
        this.reqTier = reqTier;
    }

    public Item(ITEM_INDEX itemIndex, string name, int count, int native_id, int reqTier) : this(itemIndex, name, count) {
        this.native_id = native_id;
        this.reqTier = reqTier;
    }
}
