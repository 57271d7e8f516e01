/*
 * Singleton button that runs the queued onFinished delegates once on click. It then removes itself
 * and turns dragging back on for the workbench's intro button.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionEventCallbackBtn : MonoSingleton<ActionEventCallbackBtn> {
	[HideInInspector]
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public override void Init() {
		base.Init();
	}

	void OnClick() {
		EventDelegate.Execute(onFinished);
		onFinished.Clear();

		// Destroy is deferred to the end of the frame, so the lines below still run.
		Destroy(this);

		if (WorkBenchPanalManager.instance.introTmpBtn != null) {
			WorkBenchPanalManager.instance.introTmpBtn.GetComponent<UIDragScrollView>().enabled = true;
			WorkBenchPanalManager.instance.introTmpBtn = null;
		}
	}
}
