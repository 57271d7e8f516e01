/*
 * Works like the character info button on press and click. Enable and Disable only switch the
 * collider and leave the button's alpha unchanged.
 */
using UnityEngine;

//캐릭터 정보 버튼
public class CharacterInfoShortcutBtn : MonoBehaviour
{
	public static CharacterInfoShortcutBtn instance;

	public ItemObject itemObject;

	BoxCollider coll;
	public bool isAble = true;

	void Awake()
	{
		instance = this;
		// Enable and Disable rely on this cached collider, so the object needs a BoxCollider.
		coll = transform.GetComponent<BoxCollider>();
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
		coll.enabled = true;
	}

	public void Disable()
	{
		coll.enabled = false;
	}
}
