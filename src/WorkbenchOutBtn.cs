using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Close button of the workbench panel. The tutorial waits on a click through onFinished.
/// </summary>
public class WorkbenchOutBtn : MonoSingleton<WorkbenchOutBtn>
{
	public Transform tfTop;
	private Vector3 destPos = new Vector3(0f, 10f, 0f);

	[HideInInspector]
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	/// <summary>
	/// Closes the panel silently from code (the tutorial being skipped), and drops any waiting
	/// tutorial callback so it cannot fire on a later close.
	/// </summary>
	public void Cancel()
	{
		onFinished.Clear();
		Close();
	}

	/// <summary>
	/// Registered callbacks fire once, after the panel has closed. The list is emptied before they
	/// run, so a callback may register the next one.
	/// </summary>
	void OnClick()
	{
		Close();
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CANCEL);

		if (onFinished.Count > 0)
		{
			List<EventDelegate> callbacks = new List<EventDelegate>(onFinished);
			onFinished.Clear();
			EventDelegate.Execute(callbacks);
		}
	}

	/// <summary>
	/// Closes the workbench with every item sub-panel that can sit over it, then resets item
	/// info, as the backpack and cookpot close buttons do.
	/// </summary>
	private void Close()
	{
		GameManager.instance.RobbyBtnOverlapController(true);
		WorkBenchPanalManager.instance.Out();
		ItemPanalManager.instance.Out();
		ItemEatPanalManager.instance.Out();
		ItemEquipPanalManager.instance.Out();
		ItemMaterialPanalManager.instance.Out();
		ItemConfirmPanalManager.instance.Out();
		LivingThingsPanalManager.instance.Out();
		MixedItemConfirmPanalManager.instance.Out();
		ItemPanalManager.instance.InfoReset();
	}

	/// <summary>
	/// Press lifts tfTop to y 10 and release returns it to 0 over 0.1 s; the tween named after
	/// this object is killed first so the two never overlap.
	/// </summary>
	void OnPress(bool isPress)
	{
		if (isPress)
		{
			tfTop.localPosition = Vector3.zero;
			HOTween.Kill(name);
			HOTween.To(tfTop, 0.1f, new TweenParms().Prop("localPosition", destPos).Id(name));
		}
		else
		{
			tfTop.localPosition = destPos;
			HOTween.Kill(name);
			HOTween.To(tfTop, 0.1f, new TweenParms().Prop("localPosition", Vector3.zero).Id(name));
		}
	}
}
