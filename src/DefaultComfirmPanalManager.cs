/*
 * Shows a title-and-message popup on the DefaultPanal fade. It hides the menu character root while
 * open and restores it on Out, and Ok closes it with a click sound.
 */
using UnityEngine;

public class DefaultComfirmPanalManager : DefaultPanal {
	
	public static DefaultComfirmPanalManager instance;

	public UILabel lbTextTitle;
	public UILabel lbText;
	public UILabel lbOk;

	
	public GameObject objMenuCharacterRoot;
	
	[HideInInspector]
	bool bMoveMenuTitleObject = false;
	
	public override void Awake()
	{
		base.Awake();
		
		instance = this;
	}

	public void SetOk(string ok){
		this.lbOk.text = ok;
	}
	
	public void SetTitleText(string text){
		this.lbTextTitle.text = text;
	}
	
	public void SetText(string text){
		this.lbText.text = text;
	}

	/// <summary>
	/// Sets both texts before opening. When the flag is true, the title screen is also sent out;
	/// the passed flag is stored in the field.
	/// </summary>
	public void In(string title,string text, bool bMoveMenuTitleObject = false)
	{
		SetTitleText(title);
		SetText(text);
		In();

		this.bMoveMenuTitleObject = bMoveMenuTitleObject;
		if(bMoveMenuTitleObject){
			TitleManager.instance.Out();

			bMoveMenuTitleObject = false;
		}
    }

	public override void In()
	{
		objMenuCharacterRoot.SetActive( false );

		base.In();
		AudioManager.instance.OneShot(SOUND_ONESHOT.MESSAGE);
    }

	public override void Out()
	{
		objMenuCharacterRoot.SetActive( true );
		
		base.Out();
    }

	public void Ok()
	{
		Out();

		AudioManager.instance.OneShot(SOUND_ONESHOT.CLICK);
	}

	/// <summary>
	/// MenuIn and MenuOut switch the menu character root and the title screen together.
	/// </summary>
	public void MenuIn(){
		objMenuCharacterRoot.SetActive( true );
		TitleManager.instance.In();
	}

	public void MenuOut(){
		objMenuCharacterRoot.SetActive( false );
		TitleManager.instance.Out();
	}
}
