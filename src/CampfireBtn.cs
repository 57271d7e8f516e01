/*
 * Drives the lobby campfire button. A press plays a sound and makes the button jump. A click, when
 * isAble is set, hands control to the campfire panel and fades this button out. Activate and
 * Deactivate set isAble together with an alpha fade. ActiveCount swaps between the turn-count
 * label and the name label. LabelTween writes a localized turn count and pulses the count label,
 * and if the count is zero when the pulse ends, the name label comes back.
 */
using DarkTonic.MasterAudio;
using Holoville.HOTween.Core;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//캠프파이어 버튼
public class CampfireBtn : MonoBehaviour
{
	/// <summary>
	/// Holds the last instance to run Awake; OnClick deactivates the button through this field.
	/// </summary>
	public static CampfireBtn instance;

	public ItemObject itemObject;
	public Transform tfLabel;
	public Transform tfNameLabel;
	public bool isOnCount;
	int cnt;
	public bool isAble = true;

	void Awake()
	{
		instance = this;
		tfNameLabel.GetComponent<UILabel>().text = LocalData.languagePack.commonDic["campfire"];
	}

	public void Reset()
	{
		isAble = true;
		cnt = 0;
	}

	void OnPress(bool press)
	{
		if (press == true)
		{
			//사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_CAMPFIRE);

			//버튼 점프 트윈
			itemObject.JumpTween();
		}
	}

	void OnClick()
	{
		if (isAble == false)
			return;

		GameManager.instance.RobbyBtnOverlapController(false);

		CampfirePanalManager.instance.In();

		instance.Deactivate();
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

	//라벨 활성/비활성 업데이트
	public void ActiveCount(bool able)
	{
		//라벨
		tfLabel.gameObject.SetActive(able);
		isOnCount = able;
		//이름 라벨
		tfNameLabel.gameObject.SetActive(!able);
	}

	//라벨 트윈 
	public void LabelTween(int cnt)
	{
		//이전에 실행 중인 트윈 종료
		Holoville.HOTween.HOTween.Kill(name);

		// Stored so LabelTweenComplete can check the count after the tween ends.
		this.cnt = cnt;

		switch (LocalData.curLanguage)
		{
			case SystemLanguage.English:
				tfLabel.GetComponent<UILabel>().text = "t " + this.cnt.ToString();
				break;

			case SystemLanguage.Korean:
				tfLabel.GetComponent<UILabel>().text = this.cnt.ToString() + " 턴";
				break;

			default:
				tfLabel.GetComponent<UILabel>().text = "t " + this.cnt.ToString();
				break;
		}

		// Scales the label up to 1.5 in 0.3 seconds and, with two yoyo loops, back again, so the
		// pulse ends at its starting scale.
		Holoville.HOTween.HOTween.To(tfLabel, 0.30f, new Holoville.HOTween.TweenParms()
			.Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f))
			.Ease(Holoville.HOTween.EaseType.EaseOutBack)
			.Loops(2, Holoville.HOTween.LoopType.Yoyo)
			.Id(name)
			.OnComplete(LabelTweenComplete));
	}

	void LabelTweenComplete()
	{
		// For example, after LabelTween(0) the count label is hidden and the name label is shown
		// once the pulse finishes.
		if (cnt == 0)
		{
			ActiveCount(false);
		}
	}
}
