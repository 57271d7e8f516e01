using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 화면 상단에 표시되는 메세지를 관리하는 클래스 
/// </summary>

public class Message : MonoSingleton<Message> {
	// The object which attached 'label' in hierarchy
	public GameObject objLabel;
	// The object which is 'TweenAlpha'
	public GameObject objTargetPanal;

	/// <summary>
	/// One fade tween is reused for both fade-in and fade-out. Its callback is switched between the
	/// two.
	/// </summary>
	private TweenAlpha tweenAlpha;
	
	private int tweenCnt;
	private float popSpeed = 0.75f;
	private int maxCnt = 3;
	private float duration = 0.15f;
	private float delay = 1f;
	private int testCnt;

	private bool isAble = true;

	private Color defaultColor;

	public override void Init() {
		tweenAlpha = objTargetPanal.GetComponent<TweenAlpha>();
		defaultColor = objLabel.GetComponent<UILabel>().color;

		// The panel stays hidden until a message is shown.
		objTargetPanal.SetActive(false);
	}
	
	/// <summary>
	/// 상단 메시지를 출력하는 함수
	/// 자료형을 여러개 두어 출력하는 방식이 달라짐.
	/// 1. MESSAGE_STATE 자료형인 경우 => 언어패팩의 messagesDic에서 msg Index에 맞는 대사를 찾고 출력
	/// 2. String의 자료형인 경우 => String을 그대로 출력
	/// __________
	/// 이미 존재하는 자료형은 MESSAGE_STATE * Message info (아이템 획득시 들어오는 메시지)
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="maxCnt">Max cnt.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="color">Color.</param>
	public void ActiveMessage(MESSAGE_STATE msg, int maxCnt, float duration, Color32 color) {
		objTargetPanal.SetActive(true);

		// The dictionary is keyed by the enum name. A missing key throws.
		objLabel.GetComponent<UILabel>().text = LocalData.languagePack.messagesDic[msg.ToString()];
		objLabel.GetComponent<UILabel>().color = color;
		
		this.maxCnt = maxCnt;
		tweenCnt = 0;
		// The stored duration is scaled here and scaled again by each fade. For example, 0.2
		// becomes 0.15 stored and a 0.1125 s tween.
		this.duration = duration * popSpeed;
		
		Activate();
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE_01);
		InTween();
	}

	/// <summary>
	/// 상단 메시지를 출력하는 함수
	/// 자료형을 여러개 두어 출력하는 방식이 달라짐.
	/// 1. MESSAGE_STATE 자료형인 경우 => 언어패팩의 messagesDic에서 msg Index에 맞는 대사를 찾고 출력
	/// 2. String의 자료형인 경우 => String을 그대로 출력
	/// __________
	/// 이미 존재하는 자료형은 MESSAGE_STATE * Message info (아이템 획득시 들어오는 메시지)
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="maxCnt">Max cnt.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="color">Color.</param>
	public void ActiveMessage(string msg, int maxCnt, float duration, Color32 color) {
		objTargetPanal.SetActive(true);

		objLabel.GetComponent<UILabel>().text = msg;
		
		objLabel.GetComponent<UILabel>().color = color;
		
		this.maxCnt = maxCnt;
		tweenCnt = 0;
		this.duration = duration * popSpeed;
		
		Activate();
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE_01);
		InTween();
	}

	/// <summary>
	/// 상단 메시지를 출력하는 함수
	/// 자료형을 여러개 두어 출력하는 방식이 달라짐.
	/// 1. MESSAGE_STATE 자료형인 경우 => 언어패팩의 messagesDic에서 msg Index에 맞는 대사를 찾고 출력
	/// 2. String의 자료형인 경우 => String을 그대로 출력
	/// __________
	/// 이미 존재하는 자료형은 MESSAGE_STATE * Message info (아이템 획득시 들어오는 메시지)
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="maxCnt">Max cnt.</param>
	/// <param name="duration">Duration.</param>
	public void ActiveMessage(MESSAGE_STATE msg, int maxCnt, float duration) {
		objTargetPanal.SetActive(true);
		objLabel.GetComponent<UILabel>().text = LocalData.languagePack.messagesDic[msg.ToString()];
		objLabel.GetComponent<UILabel>().color = defaultColor;
		
		this.maxCnt = maxCnt;
		tweenCnt = 0;
		this.duration = duration * popSpeed;
		
		Activate();
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE_01);
		InTween();
	}
	
	/// <summary>
	/// 상단 메시지를 출력하는 함수
	/// 자료형을 여러개 두어 출력하는 방식이 달라짐.
	/// 1. MESSAGE_STATE 자료형인 경우 => 언어패팩의 messagesDic에서 msg Index에 맞는 대사를 찾고 출력
	/// 2. String의 자료형인 경우 => String을 그대로 출력
	/// __________
	/// 이미 존재하는 자료형은 MESSAGE_STATE * Message info (아이템 획득시 들어오는 메시지)
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="maxCnt">Max cnt.</param>
	/// <param name="duration">Duration.</param>
	public void ActiveMessage(string msg, int maxCnt, float duration) {
		objTargetPanal.SetActive(true);
		objLabel.GetComponent<UILabel>().text = msg;
		
		objLabel.GetComponent<UILabel>().color = defaultColor;
		
		this.maxCnt = maxCnt;
		tweenCnt = 0;
		this.duration = duration * popSpeed;
		
		Activate();
		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.MESSAGE_01);
		InTween();
	}

	private void Reset() {

	}

	public void Activate() {
		// While a message is pulsing, a new call only swaps the text, colour and count. The
		// running cycle keeps going with them.
		if(!isAble) return;

		MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.GET_ITEM);
		
		isAble = false;
		tweenAlpha.ResetToBeginning();
		
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.duration = duration * popSpeed;
		tweenAlpha.PlayForward();

		tweenAlpha.eventReceiver = this.gameObject;
		// NGUI finds this method by name on eventReceiver, so renaming Wait or DeactiveComplate
		// breaks the cycle without an error.
		tweenAlpha.callWhenFinished = "Wait";

		InTween();
	}

	private void Wait() {
		StartCoroutine(CorWait());
	}

	private IEnumerator CorWait() {
		yield return new WaitForSeconds(delay);
		Deactive();
	}

	public void Deactive() {
		tweenAlpha.ResetToBeginning();
		
		tweenAlpha.from = 1f;
		tweenAlpha.to = 0f;
		tweenAlpha.duration = duration * popSpeed;
		tweenAlpha.PlayForward();

		tweenAlpha.eventReceiver = this.gameObject;
		tweenAlpha.callWhenFinished = "DeactiveComplate";
	}

	public void DeactiveComplate() {
		tweenCnt++;
			
		// One pulse is fade-in, a 1 s wait, then fade-out. The count rises before the check, so a
		// maxCnt of 0 or 1 both show once.
		if(tweenCnt < maxCnt) {
			Activate();
		}
		else {
			isAble = true;
			objTargetPanal.SetActive(false);
		}
	}

	public void InTween(){
		// This shadows the field, so the bounce always takes five 0.15 s steps (0.75 s). The
		// squash halves each step: 0.03, 0.015, 0.0075, 0.00375.
		float duration = .15f;
		float bouncingDegree = .03f;

		objTargetPanal.transform.DOScale(new Vector3(1f - bouncingDegree, 1f + bouncingDegree, 1f), duration).SetEase(Ease.InOutSine);
		objTargetPanal.transform.DOScale(new Vector3(1f + bouncingDegree / 2, 1f - bouncingDegree / 2, 1f), duration).SetEase(Ease.InOutSine).SetDelay(duration);
		objTargetPanal.transform.DOScale(new Vector3(1f - bouncingDegree / 2 / 2, 1f + bouncingDegree / 2 / 2, 1f), duration).SetEase(Ease.InOutSine).SetDelay(duration * 2);
		objTargetPanal.transform.DOScale(new Vector3(1f + bouncingDegree / 2 / 2 / 2, 1f - bouncingDegree / 2 / 2 / 2, 1f), duration).SetEase(Ease.InOutSine).SetDelay(duration * 3);
		objTargetPanal.transform.DOScale(Vector3.one, duration).SetEase(Ease.InOutSine).SetDelay(duration * 4);
	}
}
