/*
 * Shows one star pack from the mall's star list, chosen by itemID, and buys it with diamonds or
 * through the platform payment call, depending on the entry's buy_way. Start caches the widgets,
 * picks the payment mode and fills the display. buyBtnEvent charges the player, and PaySuccess
 * grants the stars, updates counters, achievements and tasks, logs analytics and saves. A
 * real-money pack priced strictly between 0 and 1 can be bought only once, because a saved flag
 * hides its button.
 */
using UnityEngine;
using Schemas;

/// <summary>
///商店项
/// </summary>
public class ShopStarSprite : MonoBehaviour
{

    /// <summary>
    /// Must be set before Start, which reads the array entry at this index; an out-of-range value
    /// throws there.
    /// </summary>
    public  int itemID;//对应商店mallConfig.xml文件对应其中一项；
    // -------------界面ui定义，与shopsprite里内容相同；
    UISprite itemIco;
    UISprite moneyIco;
    UILabel buyLabel;
    UILabel itemLabel;
    UILabel itemDep;
    UIButton buyBtn;

    /// <summary>
    /// True when buy_way is above 1, which selects the real-money payment path; otherwise the price
    /// is charged in diamonds.
    /// </summary>
    bool m_bIsUseMoney = false;

    Schemas.MallConfigMallAttrStar[] itemArr;//商店项MallAttrStar数组，里面每一项内容通过MallManager获取；

    void Start()
    {
        itemIco = transform.FindChild("ShopItem/ItemIco").GetComponent<UISprite>();
        itemLabel = transform.FindChild("ShopItem/ItemLabel").GetComponent<UILabel>();
        itemDep = transform.FindChild("ShopItem/ItemDep").GetComponent<UILabel>();
        moneyIco = transform.FindChild("ShopItem/BuyButton/MoneyIco").GetComponent<UISprite>();
        buyLabel = transform.FindChild("ShopItem/BuyButton/BuyLabel").GetComponent<UILabel>();
        buyBtn = transform.FindChild("ShopItem/BuyButton").GetComponent<UIButton>();

        itemArr = MallManager.instance.mallStarList;

        if (itemArr[itemID].buy_way <= 1)
        {
            m_bIsUseMoney = false;
        }
        else
        {
            m_bIsUseMoney = true;
        }


        updateMsg();


        EventDelegate.Add(buyBtn.onClick, buyBtnEvent);

        if (m_bIsUseMoney)
        {
            if (itemArr[itemID].price < 1f && itemArr[itemID].price > 0f)
            {
                if (DataManager.instance.dataAI.m_bIsBoughtStars)
                {
                    buyBtn.gameObject.SetActive(false);
                }
            }
        }



    }

    /// <summary>
    /// 更新内容；
    /// </summary>
    void updateMsg()
    {
        itemIco.spriteName = itemArr[itemID].ico;
        itemLabel.text = itemArr[itemID].name;
        itemDep.text = itemArr[itemID].effect;
        // This is the diamond text, so a price of 30 gives "×30". The real-money branch below
        // replaces it with the plain price and a currency suffix, and recentres the label because
        // the coin icon is hidden.
        buyLabel.text = "×" + itemArr[itemID].price.ToString("n0");
        if (m_bIsUseMoney)
        {
            moneyIco.gameObject.SetActive(false);
            buyLabel.text = itemArr[itemID].price.ToString() + "元";
            Vector3 pos = buyLabel.transform.localPosition;
            pos.x = 0f;
            buyLabel.transform.localPosition = pos;
        }
        else
        {
            moneyIco.spriteName = "icoDiamond";
        }
    }

    /// <summary>
    /// 购买按钮回调函数；
    /// </summary>
    void buyBtnEvent()
    {
        if (m_bIsUseMoney)
        {
            //方法参数其实可以不用传的，因为ID已经可以区分是哪种道具了
            SdkMgr.GetMgr().Pay.Pay("star", false, System.Array.IndexOf(MallConfig.config.MallAttr.Star, itemArr[itemID]), itemArr[itemID].price, PaySuccess, string.Empty);
        }
        else
        {
            //不需要加try{}catch{}，返回值已经检查过了。
            if (MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, -1 * itemArr[itemID].price))
                PaySuccess();
        }

        // The purchase sound plays on every press, even when the diamond deduction fails.
        Sound.getInstance().Play("voice_buy", 1f, false, true);
    }
    /// <summary>
    /// 购买成功；
    /// </summary>
    public void PaySuccess()
    {

        if (m_bIsUseMoney)
        {
            // This is the same 0–1 price test as in Start. Setting the flag here hides the button
            // now, and Start hides it on later loads once SaveData below has stored it.
            if (itemArr[itemID].price < 1f && itemArr[itemID].price > 0f)
            {
                DataManager.instance.dataAI.m_bIsBoughtStars = true;
                MallManager.instance.OnBuyOneTimesStars();
                buyBtn.gameObject.SetActive(false);
            }
        }

        MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.star, itemArr[itemID].num);
        DataManager.instance.dataAI.m_mainTaskData.buyStarNum++;
        AchieveManager.instance.JudgeUIAchieveComplete();
        MainTaskManager.GetInstance().JudgeUIComplete();
        if (!m_bIsUseMoney)
        {
            DataEyeSDK.instance.lostDiamond("商城购买星星消耗钻石", itemArr[itemID].price);
        }
        DataEyeSDK.instance.gainStar("商城购买星星数量", itemArr[itemID].num);
        DataEyeSDK.instance.onChargeOnlySuccess(itemArr[itemID].price, "手机充值");
        DataManager.instance.SaveData();

    }
}
