/*
 * Controls how the conversation advance button looks and whether it can be clicked. Activate turns
 * on the collider and restarts the outline color tween and the arrow's position and alpha tweens
 * from their start. Deactivate stops them and restores the outline color captured in Awake. The
 * arrow's visibility is switched on its own by ActivateArrow and DeactivateArrow.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class ConversationNextBtn : MonoBehaviour
{
	public TweenColor tcOutImg;
	public TweenPosition tpArrow;
	public TweenAlpha taArrow;
	public BoxCollider coll;

	Color initOutImgColor;
	bool isAble;

	void Awake()
	{
		initOutImgColor = tcOutImg.GetComponent<UISprite>().color;
		// Replaces any collider assigned in the inspector with the one on this object.
		coll = GetComponent<BoxCollider>();
	}

	public void ActivateArrow()
	{
		tpArrow.gameObject.SetActive(true);
	}

	public void DeactivateArrow()
	{
		tpArrow.gameObject.SetActive(false);
	}

	public void Activate()
	{
		coll.enabled = true;
		isAble = true;

		tcOutImg.enabled = true;
		tcOutImg.ResetToBeginning();

		tpArrow.enabled = true;
		tpArrow.ResetToBeginning();

		taArrow.enabled = true;
		taArrow.ResetToBeginning();
	}

	public void Deactivate()
	{
		coll.enabled = false;
		isAble = false;

		tcOutImg.enabled = false;
		// Stopping the tween leaves the color wherever the animation was, so the saved color is
		// put back.
		tcOutImg.GetComponent<UISprite>().color = initOutImgColor;

		tpArrow.enabled = false;
		taArrow.enabled = false;
	}

	void OnPress(bool isPress)
	{
		if(isPress == true)
		{
			//클릭 사운드
			MonoSingleton<AudioManager>.instance.OneShot(SOUND_ONESHOT.CLICK);
		}
	}
}
