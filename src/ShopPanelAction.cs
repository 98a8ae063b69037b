/*
 * Shop tab buttons: a click passes the index written in the button object's name to
 * ShopPanel.select.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopPanelAction : MonoBehaviour
{
    static Dictionary<string, int> lp;//这是一个购买记录的字典

    void OnClick()
    {        
        // Names are matched exactly; a name outside these five cases makes the click do nothing.
        switch (transform.name)
        {
            case "0StarButton":
                ShopPanel.instance.select(0);
                break;
            case "1StarButton":
                ShopPanel.instance.select(1);
                break;
            case "2CharacterButton":
                ShopPanel.instance.select(2);
                break;
            case "3PetButton":
                ShopPanel.instance.select(3);
                break;
            case "4ToolButton":
                ShopPanel.instance.select(4);
                break;
        }

    }
}
