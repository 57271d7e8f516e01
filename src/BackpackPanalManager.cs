/*
 * Backpack panel. Opening it also opens the item panel with the blueprint view off and sets
 * GemDepthController to minimum depth; closing restores maximum depth. SetTitle sets the header
 * label.
 */
using UnityEngine;
public class BackpackPanalManager : DefaultPanal
{
	public static BackpackPanalManager instance;
	public UILabel lbTitle;
	private Color32 backpackColor = new Color32 (168, 128, 91, 255);
    public override void Awake ()
	{
		instance = this;
        base.Awake();
    }
	
	public void SetTitle (string title)
	{
		this.lbTitle.text = title;
	}
	
	public override void In ()
	{
        base.In();
        ItemPanalManager.instance.In ();
		ItemPanalManager.instance.ActiveBluePrintItemView (false);
        MonoSingleton<GemDepthController>.instance.SetMinDepth ();
    }
	public override void Out ()
	{
        base.Out ();
        MonoSingleton<GemDepthController>.instance.SetMaxDepth ();
    }
}
