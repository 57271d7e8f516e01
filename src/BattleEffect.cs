using UnityEngine;
using System.Collections;

/// <summary>
/// Banner flashed when a fight starts (field monster, raid or boss): the localized "battle" word
/// pops in and fades out.
/// </summary>
public class BattleEffect : MonoBehaviour
{
	public static BattleEffect instance;

	public UILabel lbText;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		lbText.text = LocalData.languagePack.commonDic["battle"];
		lbText.gameObject.SetActive(false);
	}

	public void Show()
	{
		StopAllCoroutines();
		StartCoroutine(CorShow());
	}

	/// <summary>
	/// Scales in from twice the size over 0.2 s, holds, and fades out by 1.2 s.
	/// </summary>
	IEnumerator CorShow()
	{
		lbText.gameObject.SetActive(true);
		lbText.alpha = 1f;
		lbText.transform.localScale = new Vector3(2f, 2f, 1f);
		TweenScale.Begin(lbText.gameObject, 0.2f, Vector3.one);
		TweenAlpha.Begin(lbText.gameObject, 0.4f, 0f, 0.8f);
		yield return new WaitForSeconds(1.2f);
		lbText.gameObject.SetActive(false);
	}
}
