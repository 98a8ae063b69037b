/*
 * On click, plays the click sound and shows the NotYetPanel.
 */
using UnityEngine;

public class NotYetPanelAction : MonoBehaviour {

    private void OnClick() {
        Sound.getInstance().Play("voice_click", 1.0f, false, true);
        UIManager.getInstance().activePanel("NotYetPanel", true, false, false, false);
    }
}
