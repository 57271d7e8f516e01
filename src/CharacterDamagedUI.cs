using UnityEngine;
using System.Collections;

/// <summary>
/// HP lost by the hero, popped over the hero in red, e.g. "-3.5".
/// </summary>
public class CharacterDamagedUI : MonoBehaviour
{
	public static CharacterDamagedUI instance;

	public UILabel lbDamaged;

	void Awake()
	{
		instance = this;

		lbDamaged.gameObject.SetActive(false);
	}

	public void SetDemaged(float dmg)
	{
		lbDamaged.text = "-" + dmg.ToString("0.#");
		lbDamaged.color = Color.red;

		StopAllCoroutines();
		StartCoroutine(CorPop());
	}

	/// <summary>
	/// Rises 40 units and fades out over a second.
	/// </summary>
	IEnumerator CorPop()
	{
		lbDamaged.gameObject.SetActive(true);
		lbDamaged.alpha = 1f;
		lbDamaged.transform.localPosition = Vector3.zero;
		TweenPosition.Begin(lbDamaged.gameObject, 1f, new Vector3(0f, 40f, 0f));
		TweenAlpha.Begin(lbDamaged.gameObject, 0.5f, 0f, 0.5f);
		yield return new WaitForSeconds(1f);
		lbDamaged.gameObject.SetActive(false);
	}
}
