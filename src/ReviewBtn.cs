using UnityEngine;

/// <summary>
/// Lobby button offering gems for rating the game. It opens the review confirm (with its "don't
/// show again" toggle); YesOrNoConfirmPanalManager opens the store page, pays the gems and
/// removes this button once the reward is taken.
/// </summary>
public class ReviewBtn : MonoBehaviour
{
	public static ReviewBtn instance;

	void Awake()
	{
		instance = this;
	}

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}

	void OnClick()
	{
		// The toggle is hidden again by the panel's Cancel, so it is shown on every opening.
		YesOrNoConfirmPanalManager.instance.confirmPanalType = CONFIRM_PANAL_TYPE.REVIEW_REWARD_CONFIRM;
		YesOrNoConfirmPanalManager.instance.objToggle.SetActive(true);
		YesOrNoConfirmPanalManager.instance.In(LocalData.languagePack.commonDic["reward"],
										LocalData.languagePack.confirmPanalDic["review_sub_text"],
										LocalData.languagePack.commonDic["ok"],
										LocalData.languagePack.commonDic["cancel"]);
	}

	/// <summary>
	/// May be called again after the button is gone (Ok and then a checked Cancel); a destroyed
	/// button compares equal to null, so the second call does nothing.
	/// </summary>
	public void Destory()
	{
		if (this == null)
			return;

		Destroy(gameObject);
	}
}
