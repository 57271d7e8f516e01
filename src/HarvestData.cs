/// <summary>What a tool gives when harvested: the item and how many.</summary>
public class HarvestData {
    public ITEM_INDEX itemIndex = ITEM_INDEX.NONE;
    public int count;

    public HarvestData() {
    }

    public HarvestData(ITEM_INDEX itemIndex, int count) {
        this.itemIndex = itemIndex;
        this.count = count;
    }
}
