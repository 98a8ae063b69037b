using UnityEngine;

/// <summary>
/// Has no behaviour.
/// </summary>
public class ShopPanelPage1Panel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void initStarPanel()
    {
    }

    public void initStarStonePanel()
    {
    }

    public void initToolPanel()
    {
    }
}
