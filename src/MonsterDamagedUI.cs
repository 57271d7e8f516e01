using UnityEngine;
using System.Collections;

/// <summary>
/// Number popped over the monster the hero hits ("miss" on a miss). tfRoot sits on the monster's
/// spot in a fight, or on a field spot whose chest was just opened.
/// </summary>
public class MonsterDamagedUI : MonoSingleton<MonsterDamagedUI>
{
	public Transform tfRoot;
	public UILabel lbDamaged;

	public override void Init()
	{
		base.Init();

		lbDamaged.gameObject.SetActive(false);
	}

	/// <summary>
	/// Back to the fight spot.
	/// </summary>
	public void SetZeroPosition()
	{
		tfRoot.localPosition = Vector3.zero;
	}

	public void SetRootPosition(Vector3 pos)
	{
		tfRoot.position = pos;
	}

	public void SetDamaged(string text)
	{
		lbDamaged.text = text;
		lbDamaged.color = Color.white;
		Pop();
	}

	/// <summary>
	/// Damage keeps one decimal when it has one: 12 shows "12", 7.5 shows "7.5".
	/// </summary>
	public void SetDamaged(float dmg)
	{
		lbDamaged.text = dmg.ToString("0.#");
		lbDamaged.color = Color.yellow;
		Pop();
	}

	private void Pop()
	{
		StopAllCoroutines();
		StartCoroutine(CorPop());
	}

	/// <summary>
	/// Starts on tfRoot, rises 40 units and fades out over a second.
	/// </summary>
	IEnumerator CorPop()
	{
		lbDamaged.gameObject.SetActive(true);
		lbDamaged.alpha = 1f;
		lbDamaged.transform.position = tfRoot.position;
		TweenPosition.Begin(lbDamaged.gameObject, 1f, lbDamaged.transform.localPosition + new Vector3(0f, 40f, 0f));
		TweenAlpha.Begin(lbDamaged.gameObject, 0.5f, 0f, 0.5f);
		yield return new WaitForSeconds(1f);
		lbDamaged.gameObject.SetActive(false);
	}
}
