// Stand-in for NGUI's UIWidgetContainer, UIButtonColor and UIButton: a click is the message OnClick, which runs the button's onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Disabled,
	}

	State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	// Nothing is drawn, so an instant change and a faded one end the same.
	public virtual void SetState(State state, bool instant)
	{
		mState = state;
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	string mNormalSprite;

	// The sprite shown in the normal state: the UISprite on the button's object shows it at once.
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null && state == State.Normal) sprite.spriteName = value;
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && state == State.Normal && !string.IsNullOrEmpty(mNormalSprite)) sprite.spriteName = mNormalSprite;
	}

	// Sent by the UI camera; a disabled button (or one whose collider is off) ignores it.
	void OnClick()
	{
		if (!enabled) return;
		Collider col = collider;
		if (col != null && !col.enabled) return;
		EventDelegate.Execute(onClick);
	}
}
