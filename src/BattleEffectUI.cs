using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Words popped over the fight for what just happened: luck (an extra turn), crit, evade, or a
/// buff taking hold. Action queues a word and PlayAction shows the queue, one line each.
/// </summary>
public class BattleEffectUI : MonoBehaviour
{
	public static BattleEffectUI instance;

	public UILabel lbText;

	private List<string> actionList = new List<string>();

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		lbText.gameObject.SetActive(false);
	}

	/// <summary>
	/// The word is commonDic's lower-case stat name, e.g. "crit".
	/// </summary>
	public void Action(CHARACTER_STATE_INFO state)
	{
		actionList.Add(LocalData.languagePack.commonDic[state.ToString().ToLower()]);
	}

	/// <summary>
	/// The text is buffKindDic's entry for the buff; a kind without one (NONE, NORMAL) is skipped.
	/// </summary>
	public void Action(BuffInfo buffInfo)
	{
		string text;
		if (LocalData.languagePack.buffKindDic.TryGetValue(buffInfo.kind.ToString(), out text))
		{
			actionList.Add(text);
		}
	}

	/// <summary>
	/// An empty queue shows nothing.
	/// </summary>
	public void PlayAction()
	{
		if (actionList.Count == 0)
			return;

		lbText.text = string.Join("\n", actionList);
		actionList.Clear();

		StopAllCoroutines();
		StartCoroutine(CorPlay());
	}

	public void Reset()
	{
		StopAllCoroutines();
		actionList.Clear();
		lbText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Rises 30 units and fades out over a second.
	/// </summary>
	IEnumerator CorPlay()
	{
		lbText.gameObject.SetActive(true);
		lbText.alpha = 1f;
		lbText.transform.localPosition = Vector3.zero;
		TweenPosition.Begin(lbText.gameObject, 1f, new Vector3(0f, 30f, 0f));
		TweenAlpha.Begin(lbText.gameObject, 0.5f, 0f, 0.5f);
		yield return new WaitForSeconds(1f);
		lbText.gameObject.SetActive(false);
	}
}
