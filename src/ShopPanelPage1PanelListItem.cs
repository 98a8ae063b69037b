using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills one shop row from config entry i. Price and Count are kept for the buy button.
/// </summary>
public class ShopPanelPage1PanelListItem : MonoBehaviour
{
    public int Price;
    public int Count;
    static Dictionary<string, int> lr;
    
    public void SetItem(int i)
    {
		Schemas.ShopConfigProps ab = ShopConfig.findAttrById (i);
        
            transform.Find("PriceButton/PriceIcon").GetComponent<UISprite>().spriteName = ab.Staritem.ButtonIcon;
            transform.Find("Icon").GetComponent<UISprite>().spriteName = ab.Staritem.Icon;
            transform.Find("Name").GetComponent<UILabel>().text = ab.Staritem.Name;
            transform.Find("PriceButton/Price").GetComponent<UILabel>().text = ab.Staritem.Price.ToString();
            transform.Find("Count").GetComponent<UILabel>().text = ab.Staritem.count.ToString();
            transform.Find("PriceButton").GetComponent<StarCountButton>().jiemianChangeState(StarCountButton.jiemian.xingxing);
            Price = ab.Staritem.Price;
            Count = ab.Staritem.count;
          
    }

    public void SetItem2(int i)
    {
        Schemas.ShopConfigProps ab = ShopConfig.findAttrById(i);

        transform.Find("PriceButton/PriceIcon").GetComponent<UISprite>().spriteName = ab.Starzuanitem.ButtonIcon;
        transform.Find("Icon").GetComponent<UISprite>().spriteName = ab.Starzuanitem.Icon;
        transform.Find("Name").GetComponent<UILabel>().text = ab.Starzuanitem.Name;
        transform.Find("PriceButton/Price").GetComponent<UILabel>().text = ab.Starzuanitem.Price.ToString();
        // In this tab, the Count label shows PriceState text rather than the count.
        transform.Find("Count").GetComponent<UILabel>().text = ab.Starzuanitem.PriceState;
        transform.Find("PriceButton").GetComponent<StarCountButton>().jiemianChangeState(StarCountButton.jiemian.xingzuan);
        Price = ab.Starzuanitem.Price;
        Count = ab.Starzuanitem.count;

    }

    public void SetItem3(int i)
    {
        Schemas.ShopConfigProps ab = ShopConfig.findAttrById(i);

        transform.Find("PriceButton/PriceIcon").GetComponent<UISprite>().spriteName = ab.Item.ButtonIcon;
        transform.Find("Icon").GetComponent<UISprite>().spriteName = ab.Item.Icon;
        transform.Find("Name").GetComponent<UILabel>().text = ab.Item.Name;
        transform.Find("PriceButton/Price").GetComponent<UILabel>().text = ab.Item.Price.ToString();
        // Tool rows show intro text in the Count label, and the currency comes from PriceState.
        transform.Find("Count").GetComponent<UILabel>().text = ab.Item.intro; 
        transform.Find("PriceButton").GetComponent<StarCountButton>().jiemianChangeState(StarCountButton.jiemian.daoju);

        // PriceState is compared as an exact string. Any other value leaves the button's state
        // unchanged.
        if (ab.Item.PriceState == "start")
        {
           transform.Find("PriceButton").GetComponent<StarCountButton>().ChangeState(StarCountButton.State.Star);
        }
        else if (ab.Item.PriceState == "diamond")
        {
            transform.Find("PriceButton").GetComponent<StarCountButton>().ChangeState(StarCountButton.State.diamond);
        }
        else if (ab.Item.PriceState == "RMB")
        {
            transform.Find("PriceButton").GetComponent<StarCountButton>().ChangeState(StarCountButton.State.RMB);
        }


        Price = ab.Item.Price;
        Count = ab.Item.count;

    }
    
}
