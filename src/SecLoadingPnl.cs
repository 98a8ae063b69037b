/*
 * Wraps a fade on the loadingTex child. Play sets the alpha tween's duration, registers a finish
 * callback and plays the tween forward or backward. GetSlp activates the panel through UIManager
 * when no instance exists, relying on Awake to set slp. Deactivation clears slp.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecLoadingPnl:PanelBase{

	private TweenAlpha tweenAlpha;
	private UIPlayTween tweenPlay;

	private static SecLoadingPnl slp=null;

	void Awake(){
		slp = this;
		tweenAlpha=transform.FindChild("loadingTex").GetComponent<TweenAlpha>();
		tweenPlay=transform.FindChild("loadingTex").GetComponent<UIPlayTween>();
	}


	public static SecLoadingPnl GetSlp()
	{
		if(slp == null)
			UIManager.getInstance().activePanel("SecLoadingPnl",true);
		return slp;
	}

	public override void activePanel ()
	{
		base.activePanel ();
	}

	public void Play(bool forward,EventDelegate.Callback callBack,float dur=0.5f)
	{
		tweenAlpha.duration=dur;
		Add(callBack);
		tweenPlay.Play(forward);
	}

	public override void deactivePanel ()
	{
		base.deactivePanel ();
		slp = null;
	}

	public void Add(EventDelegate.Callback callBack)
	{
		// A null callback is skipped, so Play(…, null) just runs the fade.
		if(callBack!=null)
		{
			EventDelegate.Add(tweenPlay.onFinished,callBack);
		}
	}

	public bool Remove(EventDelegate.Callback callBack)
	{
		// Returns whether the callback was found and removed from onFinished.
		if(EventDelegate.Remove(tweenPlay.onFinished,callBack))
		{
			return true;
		}
		return false;
	}

	public void OnFinish()
	{
		UIManager.getInstance().activePanel("SecLoadingPnl", false);
	}
}
