/*
 * Clicking this object opens the panel named GetItemPanel through the UI manager.
 */
using UnityEngine;

public class GetItemButton : MonoBehaviour
{
    void OnClick()
    {
        UIManager.getInstance().activePanel("GetItemPanel", false, true, false, false);
    }
}
