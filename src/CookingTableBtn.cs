/*
 * Lobby button that opens the cooking panel while isAble is set. Its label shows the level as the
 * number above "lv". Activate and Deactivate set isAble and fade the alpha. Reset enables the
 * button and shows level 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DarkTonic.MasterAudio;
using Holoville.HOTween.Core;

//쿠킹 메뉴 버튼
public class CookingTableBtn : MonoBehaviour
{
	public static CookingTableBtn instance;

	public UILabel lbText;

	public bool isAble = true;

	void Awake()
	{
		instance = this;
	}

	//리셋
	public void Reset()
	{
		isAble = true;
		lbText.text = "0\nlv";
	}

	//레벨 업그레이드 업데이트
	public void UpdateLevel(int level)
	{
		// Level 3 shows "3" with "lv" on the next line.
		lbText.text = level.ToString() + "\nlv";
	}

	void OnPress(bool press)
	{
		if (press == true)
		{
			//사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_INFO);
		}
	}

	void OnClick()
	{
		if (isAble == false)
			return;

		// Passes false to the lobby overlap controller before opening the cooking panel.
		GameManager.instance.RobbyBtnOverlapController(false);

		CookingPanalManager.instance.In();
	}

	public void Activate()
	{
		isAble = true;
		TweenAlpha.Begin(gameObject, 0.25f, 1, 0);
		StartCoroutine(CorAbleDelay());
	}

	public void Deactivate()
	{
		isAble = false;
		TweenAlpha.Begin(gameObject, 0.25f, 0, 0);
		StartCoroutine(CorAbleDelay());
	}

	IEnumerator CorAbleDelay()
	{
		yield return new WaitForSeconds(1.0f);
	}
}
