using UnityEngine;

/// <summary>
/// Rebuilds the shop grid's children for one tab. Each ShopGridfunc first hides the pet panel, then
/// clears the old items.
/// </summary>
public class MyGrid : MonoBehaviour {
	// Use this for initialization
	void Start () {
        ShopGridfunc1();
	}


    //商店面板的表格
    public void ShopGridfunc1()
    {
        ShopPanel.instance.ClosePetPanel();

        PanelBase.clearListChildGameObjects(gameObject.transform);
        GameObject aa = ResourceHelper.Load("prefab/ui/shop/MySprite", "prefab") as GameObject;
        // The item count for the tab comes from entry 0, and each row i then reads entry i.
        Schemas.ShopConfigProps ab = ShopConfig.findAttrById(0);
        int m_ShopItemList = ab.Staritem.AllItemCount;
        for (int i = 0; i < m_ShopItemList; i++)
        {
            GameObject newgame = Instantiate(aa) as GameObject;
            newgame.transform.parent = gameObject.transform;
            newgame.transform.localScale = Vector3.one;
            // The zero-padded names, such as Item007, keep the grid's order the same as the index
            // order.
            newgame.name = string.Format("Item{0:000}", i);
            newgame.GetComponent<ShopPanelPage1PanelListItem>().SetItem(i);
        }
        // The grid is marked to reposition on the next update rather than at once.
        gameObject.GetComponent<UIGrid>().repositionNow = true;

        // Unloads assets freed by the cleared children.
        Resources.UnloadUnusedAssets();
    }
    public void ShopGridfunc2()
    {
        ShopPanel.instance.ClosePetPanel();

        PanelBase.clearListChildGameObjects(this.gameObject.transform);
        GameObject aa = ResourceHelper.Load("prefab/ui/shop/MySprite", "prefab") as GameObject;
        Schemas.ShopConfigProps ab = ShopConfig.findAttrById(0);
        int m_ShopItemList = ab.Starzuanitem.AllItemCount;
        for (int i = 0; i < m_ShopItemList; i++)
        {
            GameObject newgame = Instantiate(aa) as GameObject;
            newgame.transform.parent = this.gameObject.transform;
            newgame.transform.localScale = Vector3.one;
            newgame.name = string.Format("Item{0:000}", i);
            newgame.GetComponent<ShopPanelPage1PanelListItem>().SetItem2(i);
        }
        this.GetComponent<UIGrid>().repositionNow = true;

        Resources.UnloadUnusedAssets();
    }
    public void ShopGridfunc3()
    {
        ShopPanel.instance.ClosePetPanel();

        PanelBase.clearListChildGameObjects(this.gameObject.transform);
        GameObject aa = ResourceHelper.Load("prefab/ui/shop/MySprite", "prefab") as GameObject;
        Schemas.ShopConfigProps ab = ShopConfig.findAttrById(0);
        int m_ShopItemList = ab.Item.AllItemCount;
        for (int i = 0; i < m_ShopItemList; i++)
        {
            GameObject newgame = Instantiate(aa) as GameObject;
            newgame.transform.parent = this.gameObject.transform;
            newgame.transform.localScale = Vector3.one;
            newgame.name = string.Format("Item{0:000}", i);
            newgame.GetComponent<ShopPanelPage1PanelListItem>().SetItem3(i);
        }
        this.GetComponent<UIGrid>().repositionNow = true;

        Resources.UnloadUnusedAssets();
    }

}
