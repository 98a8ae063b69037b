/*
 * On click, reopens the login panel and closes the character list panel.
 */
using UnityEngine;

public class CharacterListPanelAction : MonoBehaviour {

    private void OnClick() {
        UIManager.getInstance().activePanel("LoginPanel", true, false, false, false);
        CharacterListPanel.instance.close();
    }
}
