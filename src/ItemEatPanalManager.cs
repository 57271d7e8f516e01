/// <summary>
/// Action box for food in the backpack: use (eat) it, or delete and cancel as the material box.
/// </summary>
public class ItemEatPanalManager : ItemMaterialPanalManager
{
    public static new ItemEatPanalManager instance;

    public UILabel lbUse;

    /// <summary>
    /// DefaultPanal's Awake is empty; the material box's would set its own instance.
    /// </summary>
    public override void Awake()
    {
        instance = this;
    }

    public void SetText(string use, string delete, string cancel)
    {
        lbUse.text = use;
        SetText(delete, cancel);
    }

    /// <summary>
    /// Eating takes one from the stack and applies the food's effects (GameManager.EatFood).
    /// </summary>
    public void Use()
    {
        if (item == null)
            return;

        Out();

        GameManager.instance.EatFood(item);
        ItemPanalManager.instance.UpdateBackpackCount();
        CharacterInfoPanalManager.instance.UpdateInfo();

        ItemPanalManager.instance.OutCurrentStoredItem();
        item = null;

        ItemPanalManager.instance.lbTextName.gameObject.SetActive(true);
    }
}
