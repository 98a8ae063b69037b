// Stand-in for NGUI's UIAnchor: holds the object the panel is anchored to; the stand-in does no screen layout.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public GameObject container;
}
