using UnityEngine;
using System.Collections;

/// <summary>
/// Speech bubble of the intro story's first speaker (StoryPanalManager alternates A and B).
/// </summary>
public class SpeechBubbleForA : MonoBehaviour
{
	public static SpeechBubbleForA instance;

	public GameObject objBubble;
	public UILabel lbText;

	void Awake()
	{
		instance = this;

		objBubble.SetActive(false);
	}

	/// <summary>
	/// Fades in over tweenTime, stays showTime seconds, then fades out over tweenTime. A new
	/// message replaces the one showing.
	/// </summary>
	public void ActiveMessage(string msg, float tweenTime, float showTime)
	{
		lbText.text = msg;

		StopAllCoroutines();
		StartCoroutine(CorMessage(tweenTime, showTime));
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
