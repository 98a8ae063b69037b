/*
 * Clicking this object hides its parent object; the parent stays in the scene and can be shown
 * again.
 */
using UnityEngine;

public class CloseGridLack : MonoBehaviour {

    void OnClick()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
