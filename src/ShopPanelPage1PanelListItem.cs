/*
 * One row of the shop grid. Each Set method looks up ShopConfig entry i and fills the row from one
 * section: Staritem, Starzuanitem or Item. It sets the icon, name, price and count text, tells the
 * price button which tab the row belongs to, and stores Price and Count. MyGrid calls one Set
 * method for each row it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopPanelPage1PanelListItem : MonoBehaviour
{
    /// <summary>
    /// Price and Count hold the values copied from config by the last Set call.
    /// </summary>
    public int Price;
    public int Count;
    static Dictionary<string, int> lr;
    
    public void SetStarItem(int i)
    {
		// Entry i supplies this row, while the number of rows came from entry 0.
		Schemas.ShopConfigProps props = ShopConfig.findAttrById (i);
        
            transform.Find("PriceButton/PriceIcon").GetComponent<UISprite>().spriteName = props.Staritem.ButtonIcon;
            transform.Find("Icon").GetComponent<UISprite>().spriteName = props.Staritem.Icon;
            transform.Find("Name").GetComponent<UILabel>().text = props.Staritem.Name;
            transform.Find("PriceButton/Price").GetComponent<UILabel>().text = props.Staritem.Price.ToString();
            transform.Find("Count").GetComponent<UILabel>().text = props.Staritem.count.ToString();
            transform.Find("PriceButton").GetComponent<StarCountButton>().jiemianChangeState(StarCountButton.jiemian.xingxing);
            Price = props.Staritem.Price;
            Count = props.Staritem.count;
          
    }

    public void SetStarDiamondItem(int i)
    {
        Schemas.ShopConfigProps props = ShopConfig.findAttrById(i);

        transform.Find("PriceButton/PriceIcon").GetComponent<UISprite>().spriteName = props.Starzuanitem.ButtonIcon;
        transform.Find("Icon").GetComponent<UISprite>().spriteName = props.Starzuanitem.Icon;
        transform.Find("Name").GetComponent<UILabel>().text = props.Starzuanitem.Name;
        transform.Find("PriceButton/Price").GetComponent<UILabel>().text = props.Starzuanitem.Price.ToString();
        // Star-diamond rows show the PriceState text in the Count label, although the Count field
        // still receives the numeric count.
        transform.Find("Count").GetComponent<UILabel>().text = props.Starzuanitem.PriceState;
        transform.Find("PriceButton").GetComponent<StarCountButton>().jiemianChangeState(StarCountButton.jiemian.xingzuan);
        Price = props.Starzuanitem.Price;
        Count = props.Starzuanitem.count;

    }

    public void SetPropItem(int i)
    {
        Schemas.ShopConfigProps props = ShopConfig.findAttrById(i);

        transform.Find("PriceButton/PriceIcon").GetComponent<UISprite>().spriteName = props.Item.ButtonIcon;
        transform.Find("Icon").GetComponent<UISprite>().spriteName = props.Item.Icon;
        transform.Find("Name").GetComponent<UILabel>().text = props.Item.Name;
        transform.Find("PriceButton/Price").GetComponent<UILabel>().text = props.Item.Price.ToString();
        // Prop rows show the intro text in the Count label.
        transform.Find("Count").GetComponent<UILabel>().text = props.Item.intro; 
        transform.Find("PriceButton").GetComponent<StarCountButton>().jiemianChangeState(StarCountButton.jiemian.daoju);

        // PriceState picks the currency by an exact, case-sensitive match on start, diamond or
        // RMB. Any other value leaves the button's currency state unchanged.
        if (props.Item.PriceState == "start")
        {
           transform.Find("PriceButton").GetComponent<StarCountButton>().ChangeState(StarCountButton.State.Star);
        }
        else if (props.Item.PriceState == "diamond")
        {
            transform.Find("PriceButton").GetComponent<StarCountButton>().ChangeState(StarCountButton.State.diamond);
        }
        else if (props.Item.PriceState == "RMB")
        {
            transform.Find("PriceButton").GetComponent<StarCountButton>().ChangeState(StarCountButton.State.RMB);
        }


        Price = props.Item.Price;
        Count = props.Item.count;

    }
    
}
