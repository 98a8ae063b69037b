// Stand-in for NGUI's UIPanel: holds its depth and clip rectangle (centre x, y, width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	int mDepth = 0;
	Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}
}
