using UnityEngine;

/// <summary>
/// This script, when attached to the gameobject, will syncronize its position to be at between the top left and bottom right specified transforms.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    /// <summary>
    /// Camera used to project the corner transforms into screen space.
    /// </summary>

    public Camera sourceCamera;

    /// <summary>
    /// Top-left corner of the camera's viewport.
    /// </summary>

    public Transform topLeft;

    /// <summary>
    /// Bottom-right corner of the camera's viewport.
    /// </summary>

    public Transform bottomRight;

    // Cached camera reference
    Camera mCam;

    /// <summary>
    /// Size of the camera if the aspect ratio did not need to be taken into account.
    /// </summary>

    public float fullSize = 1f;

    // Use this for initialization
    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
        
    }

    // Update and ajust all sizes
    void LateUpdate()
    {
        // Running in LateUpdate picks up corner positions changed during this frame's Update.
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // The rect is in normalized viewport units, with y taken from the bottom-right corner
            // because screen y grows upward. For example, on a 1000x500 screen with tl at
            // (100,400) and br at (600,100), the rect is (0.1, 0.2, 0.5, 0.6).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
           
            // The orthographic size scales with the rect's height fraction, so world units per
            // pixel match a full-screen camera of size fullSize. With fullSize 1 and height 0.6,
            // the size is 0.6.
            float newSize = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;

            if (mCam.orthographicSize != newSize)
                mCam.orthographicSize = newSize;
        }
    }
}
