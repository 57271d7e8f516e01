using UnityEngine;

/// <summary>The world object shown for a chest item (null when the item has none).</summary>
public class FieldItemData {
    public FIELD_ITEM_INDEX index;
    public GameObject gameObject;

    public FieldItemData(FIELD_ITEM_INDEX index, GameObject gameObject) {
        this.index = index;
        this.gameObject = gameObject;
    }
}
