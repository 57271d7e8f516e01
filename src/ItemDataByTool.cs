/// <summary>
/// An item offered in a tool's menu: count is what the player owns, maxCount what one use takes.
/// </summary>
public class ItemDataByTool {
    public ITEM_INDEX itemIndex;
    public TOOL_TYPE toolType;
    public TOOL_MENU_TYPE toolMenuType;
    public int count;
    public int maxCount;

    public ItemDataByTool(ITEM_INDEX itemIndex, TOOL_TYPE toolType, TOOL_MENU_TYPE toolMenuType, int count, int maxCount) {
        this.itemIndex = itemIndex;
        this.toolType = toolType;
        this.toolMenuType = toolMenuType;
        this.count = count;
        this.maxCount = maxCount;
    }
}
