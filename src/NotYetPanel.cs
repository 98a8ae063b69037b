/*
 * Clicking the object that has this component hides the NotYetPanel.
 */
using UnityEngine;

public class NotYetPanel : MonoBehaviour {

    private void OnClick()
    {
        UIManager.getInstance().activePanel("NotYetPanel", false, false, false, false);
    }
}
