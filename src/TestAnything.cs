/*
 * Unity component whose one non-empty method loads a tree model through ResourceHelper and clones
 * it under a child named effect.
 */
using UnityEngine;
using System;

public class TestAnything : MonoBehaviour
{
    private void Start()
    {
    }

	// Update is called once per frame
	void Update () {
	
    }

    void UseResourceHelperInstantiate()
    {
        ResourceHelper.Instantiate("model/Tree", "model/Tree",  (name, res) =>
            {
                GameObject go = UnityEngine.Object.Instantiate(res) as GameObject;
                go.transform.name = "effect";
                // Find returns null when no direct child is named effect, leaving the clone at the
                // scene root.
                go.transform.parent = transform.Find("effect");
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = new Vector3(0, 0, 0);
            }, true, false);
    }
}
