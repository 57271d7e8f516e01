using UnityEngine;
using System.Collections;

/// <summary>
/// Mental bar: fill and "mental/max" label, a red flash over the bar when it drops (once, or
/// looping while mental is at zero), and the round's change shown briefly beside it.
/// </summary>
public class MentalBarUI : MonoBehaviour
{
	public static MentalBarUI instance;

	public UISprite spBar;
	public UILabel lbValue;
	public UISprite spDmged;
	public UILabel lbEffect;

	private bool isLoop = false;

	void Awake()
	{
		instance = this;
	}

	public void InitBar(int maxMental, int mental)
	{
		StopTween();
		lbEffect.gameObject.SetActive(false);
		SetBar(maxMental, mental);
	}

	public void SetBar(int maxMental, int mental)
	{
		spBar.fillAmount = maxMental > 0 ? (float)mental / maxMental : 0f;
		lbValue.text = mental.ToString() + "/" + maxMental.ToString();
	}

	/// <summary>
	/// One 0.5 s flash; skipped while the loop runs.
	/// </summary>
	public void DmgedAlphaOnceTween()
	{
		if (isLoop)
			return;

		spDmged.alpha = 1f;
		TweenAlpha.Begin(spDmged.gameObject, 0.5f, 0f);
	}

	public void DmgedAlphaLoopTween()
	{
		if (isLoop)
			return;

		isLoop = true;
		spDmged.alpha = 0f;
		TweenAlpha ta = TweenAlpha.Begin(spDmged.gameObject, 0.5f, 1f);
		ta.from = 0f;
		ta.style = UITweener.Style.PingPong;
	}

	public void StopTween()
	{
		isLoop = false;
		TweenAlpha ta = spDmged.GetComponent<TweenAlpha>();
		if (ta != null)
			ta.enabled = false;
		spDmged.alpha = 0f;
	}

	/// <summary>
	/// Shows the change for a second, e.g. "+10" in green or "-3" in red; no change shows nothing.
	/// </summary>
	public void Effect(int dmgedMental)
	{
		if (dmgedMental == 0)
			return;

		lbEffect.text = (dmgedMental > 0 ? "+" : "") + dmgedMental.ToString();
		lbEffect.color = dmgedMental > 0 ? Color.green : Color.red;

		StopAllCoroutines();
		StartCoroutine(CorEffect());
	}

	IEnumerator CorEffect()
	{
		lbEffect.gameObject.SetActive(true);
		lbEffect.alpha = 1f;
		TweenAlpha.Begin(lbEffect.gameObject, 0.5f, 0f, 0.5f);
		yield return new WaitForSeconds(1f);
		lbEffect.gameObject.SetActive(false);
	}
}
