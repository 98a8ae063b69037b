/*
 * Dialog for buying hearts: closing returns to the mission map unless the character list is open,
 * and buying opens the shop and calls its itemBtnOn. Both paths hide this dialog.
 */
using UnityEngine;

/// <summary>
/// Class MissionBuyHeartPanel.
/// </summary>
public class MissionBuyHeartPanel : PanelBase
{
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
	
	}

	public void OnClickCloseBtn()
	{
		GameObject go_charaPanel = UIManager.getInstance().GetUIByName("CharacterListPanel");


		bool b_ready = true;
		// The map is reactivated only when the character list panel is missing or inactive.
		if( (null != go_charaPanel) &&(go_charaPanel.active))
		{
			b_ready = false;
		}
		if(b_ready)
		{
			UIManager.getInstance().activePanel("MainMissionPanel", true);
		}
		UIManager.getInstance().activePanel("MissionBuyHeartPanel", false);
	}
	
	public void OnClickBuyBtn()
	{
		UIManager.getInstance().activePanel("ShopMarkPanel", true);
		ShopMarkPanel.instance.itemBtnOn();
		UIManager.getInstance().activePanel("MissionBuyHeartPanel", false);
	}
}
