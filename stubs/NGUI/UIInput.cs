// Stand-in for NGUI's UIInput: the text typed goes to its label, and Submit (the player's enter) runs its onSubmit list.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	public string value
	{
		get { return label != null ? label.text : ""; }
		set { if (label != null) label.text = value; }
	}

	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}
