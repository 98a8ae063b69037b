/*
 * Two frames after starting, detaches this object's parent from its own parent, then two seconds
 * later returns that parent to ObjectPool under its name.
 */
using UnityEngine;
using System.Collections;

public class NewMapArrow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(HideSelf());
	}

	private IEnumerator HideSelf()
	{
		for (int i = 0; i < 2; ++i)
		{
			yield return 0;
		}

		Transform t = transform.parent;
		if (t.parent != null)
		{
			t.parent = null;
		}

		yield return new WaitForSeconds(2.0f);
		ObjectPool.GetInstance().Add(t.name, t.gameObject);
	}
}
