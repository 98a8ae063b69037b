/*
 * Handles clicks by switching on the name of this object's UISprite; default is the only case, so
 * a click does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Zalrinor/UI/Panel/PushListPanelAction")]
public class PushListPanelAction : MonoBehaviour 
{
    private static Dictionary<string, int> lm = null;
    
    void OnClick()
    {
        UISprite sp = transform.GetComponent<UISprite>();
        switch (sp.name)
        {

            default:
                break;
        }
    }
}
