using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Clicks do nothing, because the switch has no cases.
/// </summary>
public class ShopPanelPage1PanelAction : MonoBehaviour
{
    static Dictionary<string, int> lq;//记录购买的道具字典
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        switch (transform.name)
        {
        }
    }


}
