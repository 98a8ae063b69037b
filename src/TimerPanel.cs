/*
 * A panel whose activate and deactivate overrides only defer to PanelBase.
 */
using UnityEngine;

[AddComponentMenu("Zalrinor/UI/Panel/TimerPanel")]
public class TimerPanel:PanelBase {

	public override void activePanel ()
	{
		base.activePanel ();
	}
	
	public override void deactivePanel ()
	{
		base.deactivePanel ();
	}
}
