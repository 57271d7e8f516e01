/*
 * Opens the character info panel on click, except during battle. A press plays a sound and makes
 * the button jump. Enable and Disable fade to full or quarter alpha and switch the collider, so a
 * disabled button stays faintly visible but can't be clicked.
 */
using UnityEngine;

//캐릭터 정보 버튼
public class CharacterInfoBtn : MonoBehaviour
{
	public static CharacterInfoBtn instance;

	public ItemObject itemObject;

	BoxCollider coll;
	public UILabel lbText;
	public bool isAble = true;

	void Awake()
	{
		instance = this;
		// Cached for Enable and Disable, so the object needs a BoxCollider.
		coll = transform.GetComponent<BoxCollider>();
	}

	//텍스트 설정
	public void SetText(string text)
	{
		lbText.text = text;
	}

	void OnPress(bool isPress)
	{
		if (isPress == true)
		{
			//사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.OPEN_INFO);

			//버튼 점프 트윈
			itemObject.JumpTween();
		}
	}

	void OnClick()
	{
		GAME_STATE curGameState = ShareInternalDataManager.instance.gameState;

		if (curGameState == GAME_STATE.BATTLE)
			return;

		CharacterInfoPanalManager.instance.In();
	}

	public void Enable()
	{
		TweenAlpha.Begin(gameObject, 0.2f, 1, 0);
		coll.enabled = true;
	}

	public void Disable()
	{
		TweenAlpha.Begin(gameObject, 0.2f, 0.25f, 0);
		coll.enabled = false;
	}
}
