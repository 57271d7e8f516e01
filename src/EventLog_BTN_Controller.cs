/*
 * Journal button that shows and hides objRoot with alpha fades. Deactivate attaches TweenAlphaEnd
 * to the fade's finish, so the root is hidden only after the fade-out. Activate shows the root and
 * removes that callback.
 */
using UnityEngine;

public class EventLog_BTN_Controller : MonoBehaviour
{
	public static EventLog_BTN_Controller instance;
	public GameObject objRoot;
	public UILabel lbText;
	bool isAble = true;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		lbText.text = LocalData.languagePack.commonDic["journal"];
	}

	public void Activate()
	{
		objRoot.SetActive(true);

		TweenAlpha.Begin(gameObject, 0.25f, 1, 0);

		TweenAlpha ta = GetComponent<TweenAlpha>();

		// Without this, the end of the fade-in would still call TweenAlphaEnd and hide the root
		// again.
		if (ta.onFinished.Count != 0)
		{
			ta.onFinished.Clear();
		}
	}

	public void Deactivate()
	{
		TweenAlpha.Begin(gameObject, 0.25f, 0, 0);
		TweenAlpha ta = GetComponent<TweenAlpha>();
		// The count check keeps the callback from being added twice on repeated calls.
		if (ta.onFinished.Count == 0)
		{
			ta.AddOnFinished(new EventDelegate(this, "TweenAlphaEnd"));
		}
	}

	void TweenAlphaEnd()
	{
		objRoot.SetActive(false);
	}
}
