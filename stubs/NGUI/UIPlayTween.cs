// Stand-in for NGUI's UIPlayTween: Play runs every tween on its object from the start of the chosen direction, and once all have ended runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mActive = 0;

	public void Play(bool forward)
	{
		UITweener[] tweens = GetComponents<UITweener>();
		mActive = tweens.Length;
		foreach (UITweener tw in tweens)
		{
			tw.AddOnFinished(OnTweenFinished);
			tw.Play(forward);
			tw.ResetToBeginning();
		}
	}

	void OnTweenFinished()
	{
		if (mActive <= 0) return;
		if (--mActive == 0) EventDelegate.Execute(onFinished);
	}
}
