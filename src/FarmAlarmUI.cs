using UnityEngine;

/// <summary>
/// Badge on the farm button that blinks while some farm tool has a harvest ready.
/// </summary>
public class FarmAlarmUI : MonoSingleton<FarmAlarmUI>
{
	public UISprite spAlarm;

	public override void Init()
	{
		base.Init();

		spAlarm.gameObject.SetActive(false);
	}

	public void Enable()
	{
		if (spAlarm.gameObject.activeSelf)
			return;

		spAlarm.gameObject.SetActive(true);
		spAlarm.alpha = 1f;
		TweenAlpha ta = TweenAlpha.Begin(spAlarm.gameObject, 0.5f, 0.3f);
		ta.from = 1f;
		ta.style = UITweener.Style.PingPong;
	}

	public void Disable()
	{
		TweenAlpha ta = spAlarm.GetComponent<TweenAlpha>();
		if (ta != null)
			ta.enabled = false;

		spAlarm.gameObject.SetActive(false);
	}
}
