using UnityEngine;
using System.Collections;

/// <summary>
/// HP bar: fill and "hp/max" label, a red flash over the bar when hurt (once, or looping while HP
/// is low), and the round's change shown briefly beside it. HungerBarUI and MentalBarUI are the same
/// bar for whole values.
/// </summary>
public class HpBarUI : MonoBehaviour
{
	public static HpBarUI instance;

	public UISprite spBar;
	public UILabel lbValue;
	public UISprite spDmged;
	public UILabel lbEffect;

	private bool isLoop = false;

	void Awake()
	{
		instance = this;
	}

	public void InitBar(int maxHp, float hp)
	{
		StopTween();
		lbEffect.gameObject.SetActive(false);
		SetBar(maxHp, hp);
	}

	/// <summary>
	/// HP can hold halves (a monster hit is at least 0.5), so the label rounds up: 0.5 shows 1.
	/// </summary>
	public void SetBar(int maxHp, float hp)
	{
		spBar.fillAmount = maxHp > 0 ? hp / maxHp : 0f;
		lbValue.text = Mathf.CeilToInt(hp).ToString() + "/" + maxHp.ToString();
	}

	/// <summary>
	/// One 0.5 s flash; skipped while the low-HP loop runs.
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
	/// Shows the change for a second, e.g. "+4" in green or "-2.5" in red; no change shows nothing.
	/// </summary>
	public void Effect(float dmgedHp)
	{
		if (dmgedHp == 0f)
			return;

		lbEffect.text = (dmgedHp > 0f ? "+" : "") + dmgedHp.ToString("0.#");
		lbEffect.color = dmgedHp > 0f ? Color.green : Color.red;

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
