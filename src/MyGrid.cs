/*
 * Start fills the grid with the star tab, and ShopPanel.select calls the other Show methods on a
 * tab click. Each Show method loads the MySprite prefab and reads the tab's item count from
 * ShopConfig entry 0. It then creates that many child items and passes each its index, so the item
 * can fill itself from config entry i. Finally it asks UIGrid to lay the children out and unloads
 * unused assets.
 */
using UnityEngine;

/// <summary>
/// Rebuilds the shop grid's children for one tab. Each Show method first hides the pet panel, then
/// clears the old items.
/// </summary>
public class MyGrid : MonoBehaviour {
	// Use this for initialization
	void Start () {
        ShowStarItems();
	}


    //商店面板的表格
    public void ShowStarItems()
    {
        ShopPanel.instance.ClosePetPanel();

        PanelBase.clearListChildGameObjects(gameObject.transform);
        GameObject itemPrefab = ResourceHelper.Load("prefab/ui/shop/MySprite", "prefab") as GameObject;
        Schemas.ShopConfigProps props = ShopConfig.findAttrById(0);
        // The number of rows comes from entry 0 only; each row later reads its own entry i in its
        // Set method.
        int m_ShopItemList = props.Staritem.AllItemCount;
        for (int i = 0; i < m_ShopItemList; i++)
        {
            GameObject newgame = Instantiate(itemPrefab) as GameObject;
            // Setting parent keeps the world scale, so localScale is reset to one afterwards to
            // match the grid.
            newgame.transform.parent = gameObject.transform;
            newgame.transform.localScale = Vector3.one;
            // Zero-padded to three digits: i = 7 gives Item007, while i = 1000 gives Item1000.
            newgame.name = string.Format("Item{0:000}", i);
            newgame.GetComponent<ShopPanelPage1PanelListItem>().SetStarItem(i);
        }
        // UIGrid lays out the new children on its next update rather than immediately.
        gameObject.GetComponent<UIGrid>().repositionNow = true;

        Resources.UnloadUnusedAssets();
    }
    public void ShowStarDiamondItems()
    {
        ShopPanel.instance.ClosePetPanel();

        PanelBase.clearListChildGameObjects(this.gameObject.transform);
        GameObject itemPrefab = ResourceHelper.Load("prefab/ui/shop/MySprite", "prefab") as GameObject;
        Schemas.ShopConfigProps props = ShopConfig.findAttrById(0);
        int m_ShopItemList = props.Starzuanitem.AllItemCount;
        for (int i = 0; i < m_ShopItemList; i++)
        {
            GameObject newgame = Instantiate(itemPrefab) as GameObject;
            newgame.transform.parent = this.gameObject.transform;
            newgame.transform.localScale = Vector3.one;
            newgame.name = string.Format("Item{0:000}", i);
            newgame.GetComponent<ShopPanelPage1PanelListItem>().SetStarDiamondItem(i);
        }
        this.GetComponent<UIGrid>().repositionNow = true;

        Resources.UnloadUnusedAssets();
    }
    public void ShowPropItems()
    {
        ShopPanel.instance.ClosePetPanel();

        PanelBase.clearListChildGameObjects(this.gameObject.transform);
        GameObject itemPrefab = ResourceHelper.Load("prefab/ui/shop/MySprite", "prefab") as GameObject;
        Schemas.ShopConfigProps props = ShopConfig.findAttrById(0);
        int m_ShopItemList = props.Item.AllItemCount;
        for (int i = 0; i < m_ShopItemList; i++)
        {
            GameObject newgame = Instantiate(itemPrefab) as GameObject;
            newgame.transform.parent = this.gameObject.transform;
            newgame.transform.localScale = Vector3.one;
            newgame.name = string.Format("Item{0:000}", i);
            newgame.GetComponent<ShopPanelPage1PanelListItem>().SetPropItem(i);
        }
        this.GetComponent<UIGrid>().repositionNow = true;

        Resources.UnloadUnusedAssets();
    }

}
