using UnityEngine;
using System.Collections;

/// <summary>
/// Speech bubble of the hero (raid warnings, low-stat complaints) or, for one message after
/// speechBubblePosState is set to BOSS, of the boss talking to the hero.
/// </summary>
public class SpeechBubble : MonoSingleton<SpeechBubble>
{
	public GameObject objBubble;
	public UILabel lbText;
	public Transform tfCharacterPos;
	public Transform tfBossPos;

	private SPEECH_BUBBLE_POS_STATE posState;
	private bool isPosStateSet = false;

	/// <summary>
	/// Applies to the next message only; later messages return over the hero.
	/// </summary>
	public SPEECH_BUBBLE_POS_STATE speechBubblePosState
	{
		get { return posState; }
		set
		{
			posState = value;
			isPosStateSet = true;
		}
	}

	public override void Init()
	{
		base.Init();

		objBubble.SetActive(false);
	}

	/// <summary>
	/// Fades in over tweenTime, stays showTime seconds, then fades out over tweenTime. A new
	/// message replaces the one showing.
	/// </summary>
	public void ActiveMessage(string msg, float tweenTime, float showTime)
	{
		bool byBoss = isPosStateSet && posState == SPEECH_BUBBLE_POS_STATE.BOSS;
		isPosStateSet = false;

		objBubble.transform.position = byBoss ? tfBossPos.position : tfCharacterPos.position;
		lbText.text = msg;

		StopAllCoroutines();
		StartCoroutine(CorMessage(tweenTime, showTime));
	}

	public void Stop()
	{
		StopAllCoroutines();
		objBubble.SetActive(false);
	}

	IEnumerator CorMessage(float tweenTime, float showTime)
	{
		objBubble.SetActive(true);
		TweenAlpha ta = TweenAlpha.Begin(objBubble, tweenTime, 1f);
		ta.from = 0f;
		yield return new WaitForSeconds(tweenTime + showTime);
		TweenAlpha.Begin(objBubble, tweenTime, 0f);
		yield return new WaitForSeconds(tweenTime);
		objBubble.SetActive(false);
	}
}
