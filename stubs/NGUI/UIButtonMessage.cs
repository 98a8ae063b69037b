// Stand-in for NGUI's UIButtonMessage: a click sends functionName to target (its own object when none), with the clicked object as argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	// Sent by the UI camera; a disabled collider gets no clicks.
	void OnClick()
	{
		Collider col = collider;
		if (!enabled || (col != null && !col.enabled) || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
