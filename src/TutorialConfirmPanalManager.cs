/*
 * Information popup for tutorial steps, buffs and events. UpdateInfo and UpdateInfoByEvent fill
 * the title, text and image, and pick the image's atlas by searching five atlases for the sprite
 * name. In shows the popup with a message sound. For the ALICE, DAISY and JACK states the popup
 * deactivates objMenuCharacterRoot and calls Out on TitleManager. Ok restores both and clears the
 * stored state.
 */
using UnityEngine;

public class TutorialConfirmPanalManager : DefaultPanal
{
	#region Let's Rock
	
	public static TutorialConfirmPanalManager instance;
	
	#endregion	
	
	public GameObject objComplex;
	
	public UILabel lbTitle;
	
	public UISprite spImgByComplex;
	public UILabel lbTextByComplex;
	
	public GameObject objTextOnly;
	public UILabel lbTextByTextOnly;
	
	public GameObject objMenuCharacterRoot;
	
	public UILabel lbOk;
	
	
	/// <summary>
	/// Kept from the last UpdateInfo call so Ok knows whether a character tutorial is closing.
	/// UpdateInfoByEvent leaves it unchanged.
	/// </summary>
	private TUTORIAL_STATE tutorialState;
	
	
	public override void Awake()
	{
		base.Awake();
		
		instance = this;		
	}
	
	public void SetOk(string ok)
	{
		lbOk.text = ok;
	}
	
	public void UpdateInfo(TUTORIAL_STATE tutorialState, BUFF_KIND buffState)
	{
		// Both layouts start hidden, and only objComplex is shown below. When buffState is not
		// NORMAL and tutorialState is not NONE, neither branch runs: no body is shown and the
		// sprite name stays null.
		objComplex.SetActive(false);
		objTextOnly.SetActive(false);
		
		lbTitle.text = LocalData.languagePack.commonDic["infomation"];
		
		string strSpriteName = null;
		
		this.tutorialState = tutorialState;
		
		if(buffState == BUFF_KIND.NORMAL)			
		{
			
			objComplex.SetActive(true);
			lbTextByComplex.text = LocalData.languagePack.tutorialStateDic[tutorialState.ToString()];
			
			// The default name is "tutorial_" plus the lowercase state. The three character states
			// and the eight listed states drop the prefix, so TRADE uses "trade".
			strSpriteName = "tutorial_" + tutorialState.ToString().ToLower();
			
			if(tutorialState == TUTORIAL_STATE.ALICE || tutorialState == TUTORIAL_STATE.DAISY || tutorialState == TUTORIAL_STATE.JACK)
			{
				strSpriteName = tutorialState.ToString().ToLower(); // character name
				
				// The character's lowercase name also serves as the title's language key.
				lbTitle.text = LocalData.languagePack.commonDic[tutorialState.ToString().ToLower()];
				
				objMenuCharacterRoot.SetActive(false);
				
				MonoSingleton<TitleManager>.instance.Out();
			}
			else if(tutorialState == TUTORIAL_STATE.CHARACTER ||
				tutorialState == TUTORIAL_STATE.BACKPACK ||
				tutorialState == TUTORIAL_STATE.WORKBENCH ||
				tutorialState == TUTORIAL_STATE.COOKINGPOT ||
				tutorialState == TUTORIAL_STATE.CAMPFIRE ||
				tutorialState == TUTORIAL_STATE.UPGRADE||
				tutorialState == TUTORIAL_STATE.JOMT||
				tutorialState == TUTORIAL_STATE.TRADE
				)
			{
				strSpriteName = tutorialState.ToString().ToLower();
			}

		}
		else if(tutorialState == TUTORIAL_STATE.NONE)
		{
			// Buff popups name the image after the lowercase buff kind and take their text from
			// the character info panel.
			strSpriteName = buffState.ToString().ToLower();
			
			objComplex.SetActive(true);
			lbTextByComplex.text = CharacterInfoPanalManager.instance.GetInfoText(buffState);
		}
		
		BetterList<string> spriteNameList = null;
		
		// Each atlas is checked in turn, and every match overwrites the previous one. A name found
		// in several atlases ends on the last of them in this order. With no match, the atlas from
		// the previous call is kept.
		spriteNameList = AtlasManager.instance.defaultAtlas.GetListOfSprites();		
		if(spriteNameList.Contains(strSpriteName)) spImgByComplex.atlas = AtlasManager.instance.defaultAtlas;
		
		spriteNameList = AtlasManager.instance.defaultAtlas01.GetListOfSprites();		
		if(spriteNameList.Contains(strSpriteName)) spImgByComplex.atlas = AtlasManager.instance.defaultAtlas01;
		
		spriteNameList = AtlasManager.instance.UI_Atlas00.GetListOfSprites();		
		if(spriteNameList.Contains(strSpriteName)) spImgByComplex.atlas = AtlasManager.instance.UI_Atlas00;
		
		spriteNameList = AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites();		
		if(spriteNameList.Contains(strSpriteName)) spImgByComplex.atlas = AtlasManager.instance.foodAndequipmentAtlas;
		
		spriteNameList = AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites();		
		if(spriteNameList.Contains(strSpriteName)) spImgByComplex.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
		
		spImgByComplex.spriteName = strSpriteName;
	}
	
	/// <summary>
	/// Uses the same layout as a normal tutorial, but with a caller-given title, text and sprite,
	/// and the same atlas search.
	/// </summary>
	public void UpdateInfoByEvent(string title, string text, string spriteName)
	{
		objComplex.SetActive(false);
		objTextOnly.SetActive(false);
		
		objComplex.SetActive(true);
		
		BetterList<string> spriteNameList = null;
		
		spriteNameList = AtlasManager.instance.defaultAtlas.GetListOfSprites();		
		if(spriteNameList.Contains(spriteName)) spImgByComplex.atlas = AtlasManager.instance.defaultAtlas;
		
		spriteNameList = AtlasManager.instance.defaultAtlas01.GetListOfSprites();		
		if(spriteNameList.Contains(spriteName)) spImgByComplex.atlas = AtlasManager.instance.defaultAtlas01;
		
		spriteNameList = AtlasManager.instance.UI_Atlas00.GetListOfSprites();		
		if(spriteNameList.Contains(spriteName)) spImgByComplex.atlas = AtlasManager.instance.UI_Atlas00;
		
		spriteNameList = AtlasManager.instance.foodAndequipmentAtlas.GetListOfSprites();		
		if(spriteNameList.Contains(spriteName)) spImgByComplex.atlas = AtlasManager.instance.foodAndequipmentAtlas;
		
		spriteNameList = AtlasManager.instance.foodAndequipmentAtlas01.GetListOfSprites();		
		if(spriteNameList.Contains(spriteName)) spImgByComplex.atlas = AtlasManager.instance.foodAndequipmentAtlas01;
		
		lbTitle.text = title;
		lbTextByComplex.text = text;
		spImgByComplex.spriteName = spriteName;		
	}
	
	public void In(string title, string text, string spriteName)
	{
		UpdateInfoByEvent(title, text, spriteName);
		// The content is filled before base.In so the popup opens already showing it.
		In();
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
	
	public void Ok()
	{
		Out();
		
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);			
		
		if(tutorialState == TUTORIAL_STATE.ALICE || tutorialState == TUTORIAL_STATE.DAISY || tutorialState == TUTORIAL_STATE.JACK)
		{
			objMenuCharacterRoot.SetActive(true);
			
			MonoSingleton<TitleManager>.instance.In();	
			
			// Cleared so that a later Ok, for instance after an event popup, does not restore the
			// menu character and title again.
			tutorialState = TUTORIAL_STATE.NONE;
		}
	}
}
