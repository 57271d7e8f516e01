// Stand-in for NGUI's UITweener: runs from -> to over simulated time, then calls its delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	/// <summary>Old-style callback: callWhenFinished is sent to eventReceiver when the tween ends.</summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;
	float mDirection = 1f;
	float mDelayLeft = -1f;

	public float tweenFactor { get { return mFactor; } }

	/// <summary>Sets the animated value for a factor between 0 (from) and 1 (to).</summary>
	protected abstract void OnUpdate(float factor);

	protected void Update()
	{
		if (mDelayLeft < 0f) mDelayLeft = delay;
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= Time.deltaTime;
			if (mDelayLeft > 0f) return;
			mDelayLeft = 0f;
		}

		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		mFactor += step * mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
			if (mFactor < 0f) mFactor += 1f - (float)System.Math.Floor(mFactor + 1f);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}

		if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
		{
			mFactor = mFactor >= 1f ? 1f : 0f;
			Sample(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor);
	}

	void Sample(float factor)
	{
		float f = factor;
		if (method == Method.EaseIn) f = f * f;
		else if (method == Method.EaseOut) f = 1f - (1f - f) * (1f - f);
		else if (method == Method.EaseInOut) f = f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
		OnUpdate(f);
	}

	public void AddOnFinished(EventDelegate del)
	{
		onFinished.Add(del);
	}

	public void AddOnFinished(EventDelegate.Callback call)
	{
		onFinished.Add(new EventDelegate(call));
	}

	/// <summary>Goes back to the start of the current direction and samples it; the delay runs again.</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		mDelayLeft = -1f;
		Sample(mFactor);
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Gets or adds the tweener on go and starts it from the beginning (NGUI's Begin).</summary>
	protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.duration = duration;
		comp.delay = delay;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.mDelayLeft = -1f;
		comp.enabled = true;
		return comp;
	}
}
