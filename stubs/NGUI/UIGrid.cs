// Stand-in for NGUI's UIGrid: lays its active children out one after another, cellWidth apart in x and cellHeight apart downwards.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public float cellWidth = 0f;
	public float cellHeight = 0f;
	public bool repositionNow = false;

	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf) list.Add(child);
		}
		return list;
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	void Reposition()
	{
		BetterList<Transform> list = GetChildList();
		for (int i = 0; i < list.size; i++)
		{
			Transform child = list.buffer[i];
			Vector3 pos = child.localPosition;
			pos.x = i * cellWidth;
			pos.y = -i * cellHeight;
			child.localPosition = pos;
		}
	}
}
