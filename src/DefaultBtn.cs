/*
 * Base press animation for buttons with a tfBottom part. Pressing snaps tfBottom to zero and
 * tweens it up to yValue in 0.1 seconds; releasing snaps it to yValue and tweens it back to zero.
 * Each tween uses the object's name as its id, and the previous one is killed first so fast taps
 * don't leave two tweens fighting.
 */
using UnityEngine;

// 공통 버튼
public class DefaultBtn : MonoBehaviour
{
	public Transform tfBottom;

	/// <summary>
	/// Protected so subclasses can change the travel height.
	/// </summary>
	protected float yValue = 15.0f;
	private Vector3 destPos = new Vector3(0.0f, 15.0f, 0.0f);

	//각 버튼 프레스 설정
	public void OnPress(bool isPress)
	{
		// Buttons without a bottom part skip the animation.
		if (tfBottom == null)
		{
			return;
		}

		// Read again on every press so a changed yValue takes effect.
		destPos.y = yValue;

		if (isPress == true)
		{
			tfBottom.localPosition = Vector3.zero;
			Holoville.HOTween.HOTween.Kill(name);
			Holoville.HOTween.HOTween.To(tfBottom, 0.1f, new Holoville.HOTween.TweenParms()
				.Prop("localPosition", destPos)
				.Id(name));
		}
		else
		{
			tfBottom.localPosition = destPos;
			Holoville.HOTween.HOTween.Kill(name);
			Holoville.HOTween.HOTween.To(tfBottom, 0.1f, new Holoville.HOTween.TweenParms()
				.Prop("localPosition", Vector3.zero)
				.Id(name));
		}
	}
}
