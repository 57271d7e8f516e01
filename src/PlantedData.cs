/// <summary>
/// One slot of a tool: what is planted or set in it and the turns left (-1 = empty, 0 = ready).
/// slotLock is set once the slot's contents are confirmed.
/// </summary>
public class PlantedData {
    public int slot;
    public bool slotLock;
    public int remainGrowthTurn = -1;
    public ITEM_INDEX plantedItemIndex = ITEM_INDEX.NONE;
    public HarvestData predicationData;

    public void Reset() {
        slotLock = false;
        remainGrowthTurn = -1;
        plantedItemIndex = ITEM_INDEX.NONE;
        predicationData = null;
    }
}
