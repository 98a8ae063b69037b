/*
 * Same centring, keyed to SX2: its screen x fraction becomes the left edge and is mirrored on the
 * right, e.g. 0.25 gives width 0.5.
 */
using UnityEngine;
using System.Collections;

public class CenterCamera_Small : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return 0;

        GameObject Sx = GameObject.Find("SX2");

        Camera cam = GameObject.Find("Camera").GetComponent<Camera>();

        float cX = cam.WorldToScreenPoint(Sx.transform.position).x / Screen.width;

        float cW = 1 - 2 * cX;

        camera.rect = new Rect(cX, 0, cW, 1);
    }
}
