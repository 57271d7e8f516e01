/*
 * Tab button for one character state. Its label is looked up in the language pack by the
 * lowercased enum name, and a click shows that state in the info panel.
 */
using UnityEngine;

//캐릭터 상태 정보 버튼
public class CharacterStateInfoBtn : MonoBehaviour
{
	public CHARACTER_STATE_INFO state;
	public UILabel lbName;

	void Start()
	{
		lbName.text = LocalData.languagePack.commonDic[state.ToString().ToLower()];
	}

	void OnPress(bool isPress)
	{
		if (isPress == true)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);
		}
	}

	void OnClick()
	{
		CharacterInfoPanalManager.instance.SetInfo(state);
	}
}
