// Stand-in for NGUI's UIScrollView and UIDragScrollView: the view moves its transform and shifts its panel's clip the other way.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool mHasStart;
	Vector3 mStartPos;
	Vector4 mStartClip;

	void Awake()
	{
		Remember();
	}

	void Remember()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPos = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) mStartClip = panel.clipRange;
	}

	public void MoveRelative(Vector3 relative)
	{
		Remember();
		transform.localPosition = transform.localPosition + relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			clip.x -= relative.x;
			clip.y -= relative.y;
			panel.clipRange = clip;
		}
	}

	// Back to where the view started, with its content at the top.
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = mStartPos;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			clip.x = mStartClip.x;
			clip.y = mStartClip.y;
			panel.clipRange = clip;
		}
	}
}

public class UIDragScrollView : MonoBehaviour
{
}
