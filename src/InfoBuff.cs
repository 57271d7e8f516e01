using UnityEngine;

/// <summary>
/// A buff icon on the character info panel with its turns left. A tap shows the buff's text and
/// highlights the icon.
/// </summary>
public class InfoBuff : MonoBehaviour
{
	public UISprite spImg;
	public UISprite spFocus;
	public UILabel lbCount;

	BuffInfo buffInfo;

	public void SetBuff(BuffInfo buffInfo)
	{
		this.buffInfo = buffInfo;

		spImg.spriteName = buffInfo.kind.ToString().ToLower();
		// Seasonal buffs carry no turn count.
		lbCount.text = buffInfo.count > 0 ? buffInfo.count.ToString() : string.Empty;
	}

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.SELECT);
		}
	}

	void OnClick()
	{
		if (buffInfo == null)
			return;

		// Only one thing is highlighted at a time.
		CharacterInfoPanalManager.instance.ReleaseAllBuffInfoFocus();
		CharacterInfoPanalManager.instance.InfoFocus(false);
		CharacterInfoPanalManager.instance.SetInfo(buffInfo);

		spFocus.enabled = true;
	}

	public void ReleaseFocus()
	{
		spFocus.enabled = false;
	}
}
