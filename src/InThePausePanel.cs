/*
 * Pause menu whose continue and menu buttons are bound in Start directly to PlayerControl.Pc's
 * ContinueEvent and MenuEvent, so PlayerControl.Pc must already be set when Start runs. Activation
 * simply defers to PanelBase.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/InThePausePanel")]
public class InThePausePanel : PanelBase 
{ 
	private UIButton continueBtn, menuBtn;

	void Start() 
	{
		continueBtn = transform.Find("PauseBg/ContinueBtn").GetComponent<UIButton>();
		EventDelegate.Add(continueBtn.onClick, new EventDelegate.Callback(PlayerControl.Pc.ContinueEvent));

		menuBtn = transform.Find("PauseBg/MenuBtn").GetComponent<UIButton>();
		EventDelegate.Add(menuBtn.onClick, new EventDelegate.Callback(PlayerControl.Pc.MenuEvent));
	}
	
	public override void activePanel() 
	{
		base.activePanel();
	}
	
	public override void deactivePanel() 
	{
		base.deactivePanel();
	}
}
