// Stand-in for NGUI's UITweener and TweenPosition/TweenAlpha/TweenRotation/TweenScale: the value moves from `from` to `to` over duration (after delay), then onFinished runs.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;
	// Like NGUI, tweens run on real time unless told otherwise, so screens still animate while the game is paused (timeScale 0).
	public bool ignoreTimeScale = true;

	List<EventDelegate> mOnFinished = new List<EventDelegate>();
	float mFactor = 0f;
	int mDirection = 1;
	bool mStarted = false;
	float mDelayLeft = 0f;

	static int sRealFrame = -1;
	static float sRealTime = 0f;
	static float sRealDelta = 0f;

	// Real time since the last frame; 0 on a frame that follows one no tween ran in.
	static float RealDeltaTime()
	{
		int frame = Time.frameCount;
		if (frame != sRealFrame)
		{
			float now = Time.realtimeSinceStartup;
			float d = frame == sRealFrame + 1 ? now - sRealTime : 0f;
			sRealDelta = d < 0f ? 0f : (d > 1f ? 1f : d);
			sRealTime = now;
			sRealFrame = frame;
		}
		return sRealDelta;
	}

	void Update()
	{
		float delta = ignoreTimeScale ? RealDeltaTime() : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}
		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		bool done = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
		if (mFactor > 1f) mFactor = 1f;
		if (mFactor < 0f) mFactor = 0f;
		Sample(mFactor);
		if (done)
		{
			enabled = false;
			EventDelegate.Execute(mOnFinished);
		}
	}

	protected abstract void Sample(float factor);

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	internal void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	// Back to the start of the current direction; the delay counts again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor);
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(mOnFinished, del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		mOnFinished.Remove(del);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// The alpha of the widget on the same object; a panel root without one keeps nothing to fade.
	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) return;
		Color c = widget.color;
		c.a = from + (to - from) * factor;
		widget.color = c;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localEulerAngles = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
