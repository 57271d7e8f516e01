using UnityEngine;
using System.Collections;

/// <summary>
/// Hunger bar: fill and "hunger/max" label, a red flash over the bar when it drops (once, or
/// looping while hunger is under a quarter), and the round's change shown briefly beside it.
/// </summary>
public class HungerBarUI : MonoBehaviour
{
	public static HungerBarUI instance;

	public UISprite spBar;
	public UILabel lbValue;
	public UISprite spDmged;
	public UILabel lbEffect;

	private bool isLoop = false;

	void Awake()
	{
		instance = this;
	}

	public void InitBar(int maxHunger, int hunger)
	{
		StopTween();
		lbEffect.gameObject.SetActive(false);
		SetBar(maxHunger, hunger);
	}

	public void SetBar(int maxHunger, int hunger)
	{
		spBar.fillAmount = maxHunger > 0 ? (float)hunger / maxHunger : 0f;
		lbValue.text = hunger.ToString() + "/" + maxHunger.ToString();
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
	public void Effect(int dmgedHunger)
	{
		if (dmgedHunger == 0)
			return;

		lbEffect.text = (dmgedHunger > 0 ? "+" : "") + dmgedHunger.ToString();
		lbEffect.color = dmgedHunger > 0 ? Color.green : Color.red;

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
