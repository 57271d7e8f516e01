/*
 * Shows a confirmation before an item is deleted: Confirm opens the panel with the item's display
 * name and keeps the item, then Delete removes it and refreshes the backpack count, while Cancel
 * only closes.
 */
using UnityEngine;

using System;
using System.Text;

public class ItemConfirmPanalManager : DefaultPanal
{
    public static ItemConfirmPanalManager instance;

    public UILabel lbTitle;
    public UILabel lbText;
    
    public UILabel lbOk;
    public UILabel lbCancel;
    
    Item item;
    
    public override void Awake()
    {
        instance = this;
        
        base.Awake();
		
        lbOk.text = LocalData.languagePack.commonDic["ok"];
        lbCancel.text = LocalData.languagePack.commonDic["cancel"];
    }

    // =========================================================================

    public void SetText(string text)
    {
        lbText.text = text;
    }

    public override void In()
    {
        base.In();

        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

    public override void Out()
    {
        base.Out();
    }

    /// <summary>
    /// Opens the panel before filling the title, so the message sound plays once per confirmation.
    /// </summary>
    public void Confirm(Item item)
    {
        In();

        char[] spliter = { '_' };
        string tmpName = null;
        
        StringBuilder sb = new StringBuilder();
        
        switch(item.itemCategory)
        {
            case ITEM_DATA_CATEGORY.EQUIPMENT:
                
                // Equipment names come from the equipment entry whose name matches; if several
                // match the last wins, and if none match the title is left empty.
                LocalData.equipmentDataList.ForEach(delegate(EquipmentData value) {
                    if(value.name.Equals(item.name))
                    {
                        tmpName = value.dpName;
                    }
                });
                
                break;
            
            // Every other category is looked up by item index in the language pack.
            default:
                tmpName = LocalData.languagePack.itemDic[item.itemIndex];
                break;
        }
        
        sb.Append(tmpName);

        lbTitle.text = sb.ToString();
        // Kept so Delete removes the same item whose name was shown.
        this.item = item;
    }

    // from ItemConfirmPanalManager 'Confirm' function
    public void Delete()
    {
        // The panel closes before the item is removed and the backpack count is refreshed.
        Out();
        GameManager.instance.RemoveItem(item);

        ItemPanalManager.instance.UpdateBackpackCount();
        
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.DELETE);
    }

    public void Cancel()
    {
        Out();
        
        MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
    }
}
