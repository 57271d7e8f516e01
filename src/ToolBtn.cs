using UnityEngine;

//농장 도구 버튼
/// <summary>
/// Button over one farm base slot. An empty slot (BASE) opens the build menu; a placed tool opens
/// its upgrade / take / remove menu. It shows the turns left until the tool is ready.
/// </summary>
public class ToolBtn : MonoBehaviour
{
	public UISprite spImg;
	public UILabel lbTurn;
	public GameObject objReady;

	/// <summary>
	/// The slot key (ToolData.clickedToolBtnIndex): this button's place in ToolMenuPanalManager's
	/// objToolBtnArr.
	/// </summary>
	[HideInInspector]
	public int btnIndex = -1;

	[HideInInspector]
	public TOOL_TYPE toolType = TOOL_TYPE.BASE;

	void Start()
	{
		btnIndex = System.Array.IndexOf(ToolMenuPanalManager.instance.objToolBtnArr, gameObject);
	}

	public void Reset()
	{
		Setted(false, TOOL_TYPE.BASE);
		UpdateTurn(-1, false);
	}

	/// <summary>
	/// isCheck false puts the slot back to empty whatever type is passed.
	/// </summary>
	public void Setted(bool isCheck, TOOL_TYPE toolType)
	{
		this.toolType = isCheck ? toolType : TOOL_TYPE.BASE;
		spImg.spriteName = "tool_" + this.toolType.ToString().ToLower();
	}

	/// <summary>
	/// turn above 0 shows the count, 0 shows the ready mark, and -1 (nothing set) shows neither.
	/// </summary>
	public void UpdateTurn(int turn, bool active)
	{
		lbTurn.gameObject.SetActive(active && turn > 0);
		lbTurn.text = turn.ToString();
		objReady.SetActive(active && turn == 0);
	}

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	/// <summary>
	/// The menu opens beside the button, towards the middle of the screen.
	/// </summary>
	void OnClick()
	{
		GameManager.instance.RobbyBtnOverlapController(false);

		ToolMenuPopPanalManager.instance.clickedToolBtnIndex = btnIndex;

		ToolMenuPanalManager.instance.DeactiveAllToolBtn();
		ToolMenuPanalManager.instance.RepositionMeun(transform.localPosition);
		ToolMenuPanalManager.instance.In(toolType, transform.localPosition.x > 0f);
	}
}
