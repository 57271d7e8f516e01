/*
 * Resumes play from the menu. When isAble is set, a click closes the menu, hides this continue
 * button and returns to the lobby through GameManager. A press adds the base sink animation and a
 * click sound.
 */
using UnityEngine;

//계속하기 버튼
public class ContinueBtn : DefaultBtn
{
	public static ContinueBtn instance;
	public UILabel lbText;
	public bool isAble = true;

	void Awake()
	{
		instance = this;
	}

	//텍스트 설정
	public void SetText(string text)
	{
		lbText.text = text;
	}

	void OnPress(bool isPress)
	{
		base.OnPress(isPress);

		//클릭 사운드
		if (isPress == true)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	public void OnClick()
	{
		if (isAble == false)
			return;

		GameManager.instance.MenuBtnOverlapController(false);

		//메뉴 아웃
		MenuPanalManager.instance.Out();

		//게임으로 복귀할때는 계속하기 버튼을 제거해줌.
		MenuPanalManager.instance.SetActiveContinueBtn(false);
		
		GameManager.instance.MenuToRobbyByContinue();
	}
}
