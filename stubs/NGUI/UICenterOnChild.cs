// Stand-in for NGUI's UICenterOnChild, UICenterOnClick and SpringPanel.OnFinished: centring moves the scroll view so the child sits at the clip centre, then reports onFinished on the next frame.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;

	GameObject mCenteredObject;
	bool mPendingFinish;

	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		mCenteredObject = target.gameObject;
		UIScrollView view = FindScrollView();
		if (view != null)
		{
			Vector3 local = view.transform.InverseTransformPoint(target.position);
			Vector3 centre = Vector3.zero;
			UIPanel panel = view.GetComponent<UIPanel>();
			if (panel != null) centre = new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);
			Vector3 offset = local - centre;
			offset.z = 0f;
			view.MoveRelative(Vector3.zero - offset);
		}
		mPendingFinish = true;
	}

	void Update()
	{
		// Until something is centred, the child nearest the centre is taken.
		if (mCenteredObject == null && transform.childCount > 0) Recenter();
		if (mPendingFinish)
		{
			mPendingFinish = false;
			if (onFinished != null) onFinished();
		}
	}

	void Recenter()
	{
		UIScrollView view = FindScrollView();
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			float dist = 0f;
			if (view != null)
			{
				Vector3 local = view.transform.InverseTransformPoint(child.position);
				UIPanel panel = view.GetComponent<UIPanel>();
				if (panel != null) local = local - new Vector3(panel.clipRange.x, panel.clipRange.y, 0f);
				dist = local.x * local.x + local.y * local.y;
			}
			if (best == null || dist < bestDist)
			{
				best = child;
				bestDist = dist;
			}
		}
		if (best != null) CenterOn(best);
	}

	UIScrollView FindScrollView()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			UIScrollView view = t.GetComponent<UIScrollView>();
			if (view != null) return view;
		}
		return null;
	}
}

// Clicking the object centres it in the UICenterOnChild above it.
public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			UICenterOnChild center = t.GetComponent<UICenterOnChild>();
			if (center != null)
			{
				center.CenterOn(transform);
				return;
			}
		}
	}
}
