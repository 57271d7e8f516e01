using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Camp workbench: opens the workbench panel (craft items, upgrade the workbench and backpack)
/// and shows the workbench level. The tutorial waits on a click through onFinished.
/// </summary>
public class WorkBenchShortcutBtn : MonoBehaviour
{
	public static WorkBenchShortcutBtn instance;

	public ItemObject itemObject;
	public UILabel lbText;
	string text;

	public bool isAble = true;

	[HideInInspector]
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Built in Start, once the language pack and every other object have woken.
		Reset();
	}

	public void Reset()
	{
		isAble = true;
		UpdateLevel(0);
	}

	public void SetText(string text)
	{
		this.text = text;
	}

	/// <summary>
	/// Two lines: the level, then the workbench's name. Korean puts the number first; every other
	/// language uses "lv N".
	/// </summary>
	public void UpdateLevel(int level)
	{
		switch (LocalData.curLanguage)
		{
			case SystemLanguage.Korean:
				text = level.ToString() + " 레벨";
				break;
			default:
				text = "lv " + level.ToString();
				break;
		}

		lbText.text = text + "\n" + LocalData.languagePack.itemDic[ITEM_INDEX.WORKBENCH];
	}

	void OnPress(bool press)
	{
		if (press == true)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_INFO);

			itemObject.JumpTween();
		}
	}

	/// <summary>
	/// Registered callbacks fire once on the next enabled click. The list is emptied before they
	/// run, so a callback may register the next one.
	/// </summary>
	void OnClick()
	{
		if (isAble == false)
			return;

		GameManager.instance.RobbyBtnOverlapController(false);

		WorkBenchPanalManager.instance.In();

		if (onFinished.Count > 0)
		{
			List<EventDelegate> callbacks = new List<EventDelegate>(onFinished);
			onFinished.Clear();
			EventDelegate.Execute(callbacks);
		}
	}

	public void Activate()
	{
		isAble = true;
		TweenAlpha.Begin(gameObject, 0.25f, 1, 0);
	}
}
