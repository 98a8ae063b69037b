using UnityEngine;

/// <summary>
/// Marks a button the UI guide points at; its click moves the guide on.
/// </summary>
public class UIGuideBtn : MonoBehaviour
{
    void OnClick()
    {
        if (UIGuideControl.GetInstance() != null)
        {
            UIGuideControl.GetInstance().OnClickGuideBtn(transform);
        }
    }
}
