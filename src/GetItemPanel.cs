/*
 * A panel whose activate and deactivate steps only run the base class versions.
 */
using UnityEngine;

public class GetItemPanel : PanelBase {

    public override void activePanel()
    {
        base.activePanel();
    }

    public override void deactivePanel()
    {
        base.deactivePanel();
    }
}
