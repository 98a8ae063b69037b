/*
 * Purchase button inside a shop list entry. On click it reads Price and Count from the parent's
 * ShopPanelPage1PanelListItem. It then settles the purchase according to the page it is on
 * (jiemianstate) and, on the item page, the currency it uses (currencyState). In the branches that
 * check the deduction, a failed deduction opens ShopPanel's panel through OpenGridLackPanle.
 */
using UnityEngine;

public class StarCountButton : MonoBehaviour
{
    public enum State
    {
        Star,
        diamond,
        RMB
    }

    public enum jiemian
    {
        xingxing,
        xingzuan,
        daoju
    }

    /// <summary>
    /// Both states default to the first enum member (xingxing, Star) until the setters below are
    /// called.
    /// </summary>
    private jiemian jiemianstate;
    private State currencyState;

    public void jiemianChangeState(jiemian type)
    {
        jiemianstate = type;
    }

    public void ChangeState(State type)
    {
        currencyState = type;

    }

    /// <summary>
    /// Invoked by the UI's click message on this object.
    /// </summary>
    void OnClick()
    {

        int price=this.transform.parent.GetComponent<ShopPanelPage1PanelListItem>().Price;
        int count = this.transform.parent.GetComponent<ShopPanelPage1PanelListItem>().Count;
        switch (jiemianstate)
        {
            case jiemian.xingxing:
                
                // Diamonds are deducted first, and stars are granted only if upDataMoney returned
                // true. For example, price 10 with count 100 turns 10 diamonds into 100 stars.
                if (DataManager.instance.upDataMoney(DataManager.MoneyType.diamond, -(price)))
                {
                    DataManager.instance.upDataMoney(DataManager.MoneyType.star, count);
                    print("扣费成功,星星增加" + count);
                }
                else
                {
                    ShopPanel.instance.OpenGridLackPanle();
                }

                // The star and diamond labels are found by absolute scene path and refreshed after
                // every attempt, whether or not it succeeded.
                GameObject.Find("/UI Login/Camera/Container/ShopPanel/ShowStarCount/MoneyStar").GetComponent<UILabel>().text = DataManager.instance.getDataMoney(DataManager.MoneyType.star).ToString();
                GameObject.Find("/UI Login/Camera/Container/ShopPanel/ShowStarzuanCount/MoneyDiamond").GetComponent<UILabel>().text = DataManager.instance.getDataMoney(DataManager.MoneyType.diamond).ToString();
                Debug.Log("扣掉" + price + "数量的星钻");
                break;
            case jiemian.xingzuan:
                DataManager.instance.upDataMoney(DataManager.MoneyType.diamond, -(price));
                GameObject.Find("/UI Login/Camera/Container/ShopPanel/ShowStarzuanCount/MoneyDiamond").GetComponent<UILabel>().text = DataManager.instance.getDataMoney(DataManager.MoneyType.diamond).ToString();
                GameObject.Find("/UI Login/Camera/Container/ShopPanel/ShowStarCount/MoneyStar").GetComponent<UILabel>().text = DataManager.instance.getDataMoney(DataManager.MoneyType.star).ToString();
                Debug.Log("扣掉" + price + "人民币");
                break;
            case jiemian.daoju:

                // The item page picks the money type to charge from currencyState. Each branch
                // calls upDataToolAoto with a count of 1 only when its deduction succeeds.
                if (currencyState == State.Star)
                {
                    if (DataManager.instance.upDataMoney(DataManager.MoneyType.star, -(price)))
                    {
                        DataManager.instance.upDataToolAoto(price, 1);
                        print(string.Format("道具ID为：{0}，的道具增加：{1}，个",price,1));
                    }
                    else
                    {
                        ShopPanel.instance.OpenGridLackPanle();
                    }

                }
                else if (currencyState == State.diamond)
                {
                    if (DataManager.instance.upDataMoney(DataManager.MoneyType.diamond, -(price)))
                    {
                        DataManager.instance.upDataToolAoto(price,1);
                        print(string.Format("道具ID为：{0}，的道具增加：{1}，个", price, 1));
                    }
                    else
                    {
                        ShopPanel.instance.OpenGridLackPanle();
                    }

                }
                else if (currencyState == State.RMB)
                {
                    if (DataManager.instance.upDataMoney(DataManager.MoneyType.RMB, -(price)))
                    {
                        DataManager.instance.upDataToolAoto(price, 1);
                        print(string.Format("道具ID为：{0}，的道具增加：{1}，个", price, 1));
                    }
                    else
                    {
                        ShopPanel.instance.OpenGridLackPanle();
                    }

                }

                break;
        }


    }
}
