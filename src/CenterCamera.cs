/*
 * Waits one frame, then narrows this camera's viewport to a centred strip that starts at SX's
 * screen x, e.g. 0.2 gives width 0.6.
 */
using UnityEngine;
using System.Collections;

public class CenterCamera : MonoBehaviour
{

    IEnumerator Start()
    {
        yield return 0;

        GameObject Sx = GameObject.Find("SX");

        Camera cam = GameObject.Find("Camera").GetComponent<Camera>();

        float cX = cam.WorldToScreenPoint(Sx.transform.position).x / Screen.width;

        float cW = 1 - 2 * cX;

        camera.rect = new Rect(cX, 0, cW, 1);
    }
}
