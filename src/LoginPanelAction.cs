/*
 * Button handler chosen by the GameObject's name. LoginButton opens the character list and hides
 * the login panel, while CloseButton and any other name do nothing.
 */
using UnityEngine;

public class LoginPanelAction : MonoBehaviour {
    
    private void OnClick() {
        switch (transform.name) {
            case "LoginButton":
                UIManager.getInstance().activePanel("CharacterListPanel", true, true, false, false);
                UIManager.getInstance().activePanel("LoginPanel", false, false, false, false);
                break;
            case "CloseButton": break;
            default: break;
        }

    }
}
