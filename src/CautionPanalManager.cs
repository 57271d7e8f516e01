/*
 * Message dialog whose title, body and button labels are set by SetText. Opening it hides the
 * confirm menu and plays the message sound; closing it brings the menu back and plays a click.
 */
using UnityEngine;
public class CautionPanalManager : DefaultPanal
{
	public static CautionPanalManager instance;
	public UILabel lbTitle;
	public UILabel lbText;
	public UILabel lbOk;
	
	void Awake ()
	{
		instance = this;
	}
	
	public void SetText (string title, string text, string ok)
	{
		this.lbTitle.text = title;
		this.lbText.text = text;
		this.lbOk.text = ok;
	}
	
	public override void In ()
	{
		base.In ();
		DefaultComfirmPanalManager.instance.MenuOut ();
		
		MonoSingleton<AudioManager>.instance.OneShot (SOUND_ONESHOT.MESSAGE);
	}

    public override void Out ()
    {
        base.Out ();
        DefaultComfirmPanalManager.instance.MenuIn ();
        MonoSingleton<AudioManager>.instance.OneShot (SOUND_ONESHOT.CLICK);
    }
}
