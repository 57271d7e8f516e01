using UnityEngine;

//도구 메뉴 버튼
/// <summary>
/// One entry of the tool menu: make a tool type, or upgrade, take from or remove the placed tool.
/// It opens ToolMenuPopPanalManager for the clicked slot; remove asks first.
/// </summary>
public class ToolMenuBtn : MonoBehaviour
{
	public UISprite spImg;

	TOOL_TYPE toolType = TOOL_TYPE.NONE;
	TOOL_MENU_TYPE toolMenuType = TOOL_MENU_TYPE.MAKE;
	bool isAble = true;

	/// <summary>
	/// A disabled entry is dimmed to a quarter and ignores clicks.
	/// </summary>
	public void SetAble(bool able)
	{
		isAble = able;
		spImg.alpha = able ? 1f : 0.25f;
	}

	public void SetImg(string spriteName, TOOL_TYPE toolType, TOOL_MENU_TYPE toolMenuType)
	{
		spImg.spriteName = spriteName;
		this.toolType = toolType;
		this.toolMenuType = toolMenuType;
	}

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	void OnClick()
	{
		if (!isAble)
			return;

		int index = ToolMenuPopPanalManager.instance.clickedToolBtnIndex;

		switch (toolMenuType)
		{
			case TOOL_MENU_TYPE.MAKE:
				// Nothing is placed yet, so there is no tool data.
				ToolMenuPopPanalManager.instance.In(toolType, TOOL_MENU_TYPE.MAKE, null);
				break;
			case TOOL_MENU_TYPE.UPGRADE:
			case TOOL_MENU_TYPE.TAKE:
				ToolMenuPopPanalManager.instance.In(toolType, toolMenuType, ToolsManager.instance.GetToolData(index));
				break;
			case TOOL_MENU_TYPE.REMOVE:
				YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.TOOL_REMOVE_CONFIRM;
				YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["delete"], LocalData.languagePack.commonDic[toolType.ToString()], LocalData.languagePack.commonDic["ok"], LocalData.languagePack.commonDic["cancel"]);
				break;
		}
	}
}
