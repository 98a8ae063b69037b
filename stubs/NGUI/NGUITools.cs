// Stand-in for NGUI's NGUITools: the two helpers the screens call.
using UnityEngine;

public static class NGUITools
{
	// Raises the panels under go above every other panel, keeping their order among themselves.
	public static void BringForward(GameObject go)
	{
		if (go == null) return;
		UIPanel[] own = go.GetComponentsInChildren<UIPanel>();
		if (own.Length == 0) return;
		int min = int.MaxValue;
		foreach (UIPanel p in own) if (p.depth < min) min = p.depth;
		int max = int.MinValue;
		foreach (UIPanel p in UnityEngine.Object.FindObjectsOfType<UIPanel>())
			if (System.Array.IndexOf(own, p) < 0 && p.depth > max) max = p.depth;
		if (max == int.MinValue || min > max) return;
		int shift = max + 1 - min;
		foreach (UIPanel p in own) p.depth += shift;
	}

	// The first active camera that draws the given layer.
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>())
			if (cam.enabled && (cam.cullingMask & mask) != 0) return cam;
		return null;
	}
}
