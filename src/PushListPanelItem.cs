/*
 * One push entry: SetPushListPanelItem passes its three names to PanelBase.setChildSpriteName for
 * the children PushIconSprite, PushLabel and PushButton. PushListPanel calls it when adding and
 * modifying entries.
 */
using UnityEngine;


[AddComponentMenu("Zalrinor/UI/Panel/PushListPanelItem")]
public class PushListPanelItem : MonoBehaviour
{
    void Start()
    {
    }

    void OnDestroy()
    {

    }

    public void SetPushListPanelItem(string iconName, string labelName, string buttonName)
    {
        PanelBase.setChildSpriteName(transform, "PushIconSprite", iconName);
        PanelBase.setChildSpriteName(transform, "PushLabel", labelName);
        PanelBase.setChildSpriteName(transform, "PushButton", buttonName);
    }
}
