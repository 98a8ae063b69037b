/*
 * Offers two items before a run, shown with their owned counts and hidden when none are owned.
 * Pressing one records its use, sets a flag on Game, triggers its in-game effect and hides its
 * button. It then reports the use to analytics, subtracts one from the stored count and saves. The
 * callbacks depend on Start having set the item IDs.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/StartUseItemsPanel")]
public class StartUseItemsPanel : PanelBase
{
	UIButton upNeDbItem_btn;
	UIButton starlessItem_btn;
	private int upNeDbItemId_i;
	private int starlessItemId_i;

	void Start()
	{
		upNeDbItem_btn = transform.Find("item1").GetComponent<UIButton>();
		EventDelegate.Add(upNeDbItem_btn.onClick, upNeDbItemBtnCallback);
		starlessItem_btn = transform.Find("item2").GetComponent<UIButton>();
		EventDelegate.Add(starlessItem_btn.onClick,starlessItemBtnCallback);
		UILabel upNeDbItemCount_lab = transform.FindChild("item1/count_lab").GetComponent<UILabel>();
		UILabel starlessItemCount_lab = transform.FindChild("item2/count_lab").GetComponent<UILabel>();

		// The IDs come from ItemMannger and are also used by both callbacks to look up counts,
		// names and descriptions.
		upNeDbItemId_i = ItemMannger.instance.naeBroadItem_constId;
		starlessItemId_i = ItemMannger.instance.starlessItem_constId;
		int upNeDbItemCount_i = DataManager.instance.getDataToolAoto(upNeDbItemId_i);
		int starlessItemCount_i = DataManager.instance.getDataToolAoto(starlessItemId_i);

		upNeDbItemCount_lab.text = upNeDbItemCount_i.ToString();
		starlessItemCount_lab.text = starlessItemCount_i.ToString();

		// A count of zero or less hides the button, so a player without the item cannot press it.
		if(upNeDbItemCount_i <= 0)
			upNeDbItem_btn.gameObject.SetActive(false);
		if(starlessItemCount_i <= 0)
			starlessItem_btn.gameObject.SetActive(false);
	}
	
	void upNeDbItemBtnCallback()
	{
		DataManager.instance.GetUseToolUp(upNeDbItemId_i);
		Game.GetInstance().isUseBroad_b = true;
		PlayerControl.Pc.NaeCasualEvent(0);
		MainScenePanel.Msp.addFixNaeDbWithEffect();
		// Hiding the button limits each item to one use while the panel is shown; the count label
		// is not refreshed.
		upNeDbItem_btn.gameObject.SetActive(false);
		DataEyeSDK.instance.ItemConsume(ItemMannger.instance.itemList[upNeDbItemId_i].name, "消耗品", 1, ItemMannger.instance.itemList[upNeDbItemId_i].explain);
		// Subtracts one from the stored count, so 3 becomes 2, and then saves.
		DataManager.instance.upDataToolAoto(upNeDbItemId_i,-1);
		DataManager.instance.SaveData();
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}
	
	void starlessItemBtnCallback()
	{
		DataManager.instance.GetUseToolUp(starlessItemId_i);
		Game.GetInstance().isUseStarless_b = true;
		MainScenePanel.Msp.ShowDoubleSatrSpr();
		MainScenePanel.Msp.DoubleStarWithEffect();
		starlessItem_btn.gameObject.SetActive(false);
		DataEyeSDK.instance.ItemConsume(ItemMannger.instance.itemList[starlessItemId_i].name, "消耗品", 1, ItemMannger.instance.itemList[starlessItemId_i].explain);
		DataManager.instance.upDataToolAoto(starlessItemId_i,-1);
		DataManager.instance.SaveData();
		// Also doubles the stars on the next obstacle, in addition to the flag and display changes
		// above.
		SceneControl.Instance.nextObstacle.Optimize.SetAllStarDouble();
		Sound.getInstance().Play("voice_click", 1.0f, false, true);
	}


	public override void activePanel ()
	{
		base.activePanel ();
	}

	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}

	/// <summary>
	/// Closes the panel only if it is active, so callers need not check first.
	/// </summary>
	public static void ClearPanel()
	{
		if (UIManager.getInstance().isPanelActive("StartUseItemsPanel"))
		{
			UIManager.getInstance().activePanel("StartUseItemsPanel", false);
		}
	}
}
