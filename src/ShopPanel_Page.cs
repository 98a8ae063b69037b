/*
 * Builds one shop page's grid at start. The GameObject's name picks the item list (star, diamond
 * or item) and the child grid. Items are then laid out three per row by loading a row prefab and
 * attaching the matching cell component to each slot with its list index. Prefabs arrive through
 * ResourceHelper.Instantiate callbacks, so a row's contents are filled in when its load completes.
 * After the rows are requested, the UIGrid is enabled and a coroutine waits one frame before
 * resetting the scroll view position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameLib.Event;
using Schemas;

public class ShopPanel_Page : MonoBehaviour
{
    private List<GameObject> list = new List<GameObject>();
    private Transform m_tfItemGrid;
    /// <summary>
    /// Number of entries in the chosen list. It stays 0 for a page name that matches no case, so
    /// the row loop does nothing.
    /// </summary>
    private int itemCount;
    /// <summary>
    /// Prefab name passed to ResourceHelper. Start sets a cell prefab name, but createShopItemLine
    /// overwrites it with the row prefab name, which its callback then reads.
    /// </summary>
    private string str_itemName;
    private UISprite scale;
    private float scalePersen;
    private static Dictionary<string, int> lt = null;

    private static Dictionary<string, int> lu = null;

    private static Dictionary<string, int> lv = null;

    private static Dictionary<string, int> lw = null;

    private static Dictionary<string, int> lx = null;

    void Start()
    {
        // Found by GameObject name across the whole scene; its drawing dimensions are used to size
        // single cells.
        scale = GameObject.Find("Scale").GetComponent<UISprite>();
        switch (this.name)
        {
            case "ShopPanel_Star":
                m_tfItemGrid = transform.Find("StarList").GetComponent<Transform>();
                itemCount = MallManager.instance.mallStarList.Length;
                str_itemName = "ShopStarSprite";
                break;
            case "ShopPanel_Diamond":
                {
                    m_tfItemGrid = transform.Find("DiamondList").GetComponent<Transform>();
                    itemCount = MallManager.instance.mallDiamondList.Length;
                    str_itemName = "ShopDiamondSprite";
                    break;
                }
            case "ShopPanel_Item":
                m_tfItemGrid = transform.Find("ItemList").GetComponent<Transform>();
                itemCount = MallManager.instance.mallItemList.Length;
                str_itemName = "ShopItemSprite";
                break;
            default:
                break;
        }
        // Requests one row per group of three: one at each index where (i + 1) is a multiple of 3,
        // except the last index, plus one at the last index. For 7 items this calls
        // createShopItemLine with 2, 5 and 6; for 6 items, with 2 and 5.
        for (int i = 0; i < itemCount; i++)
        {
            if (((i + 1) % 3 == 0) && (i != itemCount - 1))
            {
                createShopItemLine(i);
            }
            if (i == itemCount - 1)
            {
                createShopItemLine(i);
            }
        }
        m_tfItemGrid.GetComponent<UIGrid>().enabled = true;
        StartCoroutine("onFirstStart");
    }


    private IEnumerator onFirstStart()
    {
        // Yielding 0 resumes on the next frame, after the grid has had a frame to position its
        // rows, so ResetPosition measures the laid-out content.
        yield return 0;
        this.transform.GetComponent<UIScrollView>().ResetPosition();
        this.StopCoroutine("onFirstStart");
    }

    private void createShopItemSprite(int n_index)
    {
        ResourceHelper.Instantiate(str_itemName, "Panel/" + str_itemName, (name, obj) =>
            {
                var icon = GameObject.Instantiate(obj)as GameObject;
                icon.transform.name = str_itemName + n_index;
                icon.transform.parent = m_tfItemGrid;
                Vector3 force = icon.transform.lossyScale;
                icon.transform.localScale = force;
                icon.GetComponent<UISprite>().SetDimensions((int)(Mathf.Abs(scale.drawingDimensions.x) + scale.drawingDimensions.z), (int)(Mathf.Abs(scale.drawingDimensions.y) + scale.drawingDimensions.w));
                scalePersen = 76f * (Mathf.Abs(scale.drawingDimensions.y) + scale.drawingDimensions.w) / 82f;
                switch (this.name)
                {
                    case "ShopPanel_Star":
                        icon.AddComponent<ShopStarSprite>().itemID = n_index;
                        break;
                    case "ShopPanel_Diamond":
                        icon.AddComponent<ShopDiamondSprite>().itemID = n_index;
                        break;
                    case "ShopPanel_Item":
                        icon.AddComponent<ShopItemSprite>().itemID = n_index;
                        break;
                    default:
                        break;
                }
            });

    }

    /// <summary>
    /// Loads the row prefab and, in the load callback, fills its three slots (ShopItemSprite1 to 3)
    /// based on n_index, the last item index the row covers.
    /// </summary>
    private void createShopItemLine(int n_index)
    {
        // Overwrites the shared field, and the lambda below reads str_itemName when it runs, so
        // the row's object name is built from the row prefab name.
        str_itemName = "ShopItemLine";
        ResourceHelper.Instantiate(str_itemName, "Panel/" + str_itemName, (name, obj) =>

            {
                var iconline = GameObject.Instantiate(obj)as GameObject;
                // Rows are named by the last index they cover; for example, ShopItemLine5 holds
                // items 3 to 5.
                iconline.transform.name = str_itemName + n_index;
                // Setting transform.parent keeps the world position, so the prefab's local
                // position is saved before reparenting and written back afterwards. The scale is
                // then set to 1, so the row keeps its prefab offset and size inside the grid.
                Vector3 force = iconline.transform.localPosition;
                iconline.transform.parent = m_tfItemGrid;
                iconline.transform.localPosition = force;
                iconline.transform.localScale = new Vector3(1, 1, 1);
                switch (this.name)
                {
                    case "ShopPanel_Star":
                        // n_index % 3 tells how many items the row holds. A value of 2 means a
                        // full row (n_index-2 to n_index), 1 means two items with the third slot
                        // hidden, and 0 means one item with slots 2 and 3 hidden. For 8 items the
                        // last row has n_index 7, so slots 1 and 2 get items 6 and 7.
                        if ((n_index % 3) == 2)
                        {
                            // This switch on the loaded level has only a default branch, so every
                            // level gets the same assignment.
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopStarSprite>().itemID = n_index - 2;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.AddComponent<ShopStarSprite>().itemID = n_index - 1;
                                    iconline.transform.Find("ShopItemSprite3").gameObject.AddComponent<ShopStarSprite>().itemID = n_index;
                                    break;
                            }
                        }
                        else if ((n_index % 3) == 1)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopStarSprite>().itemID = n_index - 1;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.AddComponent<ShopStarSprite>().itemID = n_index;
                                    iconline.transform.Find("ShopItemSprite3").gameObject.SetActive(false);
                                    break;
                            }

                        }
                        else if ((n_index % 3) == 0)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopStarSprite>().itemID = n_index;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.SetActive(false);
                                    iconline.transform.Find("ShopItemSprite3").gameObject.SetActive(false);
                                    break;
                            }
                        }
                        break;
                    // Same three-per-row mapping as the star page, attaching the diamond cell
                    // component instead.
                    case "ShopPanel_Diamond":
                        if ((n_index % 3) == 2)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopDiamondSprite>().itemID = n_index - 2;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.AddComponent<ShopDiamondSprite>().itemID = n_index - 1;
                                    iconline.transform.Find("ShopItemSprite3").gameObject.AddComponent<ShopDiamondSprite>().itemID = n_index;
                                    break;
                            }
                        }
                        else if ((n_index % 3) == 1)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopDiamondSprite>().itemID = n_index - 1;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.AddComponent<ShopDiamondSprite>().itemID = n_index;
                                    iconline.transform.Find("ShopItemSprite3").gameObject.SetActive(false);
                                    break;
                            }

                        }
                        else if ((n_index % 3) == 0)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopDiamondSprite>().itemID = n_index;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.SetActive(false);
                                    iconline.transform.Find("ShopItemSprite3").gameObject.SetActive(false);
                                    break;
                            }
                        }
                        break;
                    // Same mapping again for the item page, using the item cell component.
                    case "ShopPanel_Item":
                        if ((n_index % 3) == 2)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopItemSprite>().itemID = n_index - 2;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.AddComponent<ShopItemSprite>().itemID = n_index - 1;
                                    iconline.transform.Find("ShopItemSprite3").gameObject.AddComponent<ShopItemSprite>().itemID = n_index;
                                    break;
                            }
                        }
                        else if ((n_index % 3) == 1)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopItemSprite>().itemID = n_index - 1;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.AddComponent<ShopItemSprite>().itemID = n_index;
                                    iconline.transform.Find("ShopItemSprite3").gameObject.SetActive(false);
                                    break;
                            }

                        }
                        else if ((n_index % 3) == 0)
                        {
                            switch (Application.loadedLevel)
                            {
                                default:
                                    iconline.transform.Find("ShopItemSprite1").gameObject.AddComponent<ShopItemSprite>().itemID = n_index;
                                    iconline.transform.Find("ShopItemSprite2").gameObject.SetActive(false);
                                    iconline.transform.Find("ShopItemSprite3").gameObject.SetActive(false);
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            });
    }


    private void setAnimation(GameObject go_item, int itemID)
    {
        TweenPosition tp = go_item.transform.Find("ShopItem").GetComponent<TweenPosition>();
        tp.duration = itemID * 0.1f + 1f;
        tp.ResetToBeginning();
        tp.PlayForward();

    }
}
