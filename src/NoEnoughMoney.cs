/*
 * Insufficient-funds prompt: its close button hides it, and its pay button opens the shop on the
 * diamond tab before closing it.
 */
using UnityEngine;

public class NoEnoughMoney : PanelBase {

	// Use this for initialization
	void Start () {
	
	}

    public void backBtnOn()
    {
        UIManager.getInstance().activePanel(this.name, false);
    }

    public void Pay()
    {
        UIManager.getInstance().activePanel("ShopMarkPanel", true);
        ShopMarkPanel.instance.diamondBtnOn();
        backBtnOn();
    }
}
