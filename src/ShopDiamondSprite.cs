/*
 * Drives one diamond-pack cell in the shop grid. On start it caches its child widgets, fills them
 * from the diamond list entry at itemID, and wires the buy button to a payment request through
 * SdkMgr. When the payment callback fires, it credits diamonds and gift stars, counts the purchase
 * for the main task, reports analytics and refreshes the money display. Packs priced strictly
 * between 0 and 1 are one-time offers whose button is hidden once bought.
 */
using UnityEngine;

public class ShopDiamondSprite : MonoBehaviour
{
    /// <summary>
    /// Index into MallManager's diamond list. ShopPanel_Page sets it right after AddComponent, and
    /// Start runs later, so Start reads the assigned value.
    /// </summary>
    public int itemID;
    private UISprite itemIco;
    private UISprite moneyIco;
    private UILabel buyLabel;
    private UILabel itemLabel;
    private UILabel itemDep;
    private UIButton buyBtn;
    private Schemas.MallConfigMallAttrDiamond[] itemArr;

    void Start()
    {
        itemIco = transform.Find("ShopItem/ItemIco").GetComponent<UISprite>();
        itemLabel = transform.Find("ShopItem/ItemLabel").GetComponent<UILabel>();
        itemDep = transform.Find("ShopItem/ItemDep").GetComponent<UILabel>();
        moneyIco = transform.Find("ShopItem/BuyButton/MoneyIco").GetComponent<UISprite>();
        buyLabel = transform.Find("ShopItem/BuyButton/BuyLabel").GetComponent<UILabel>();
        buyBtn = transform.Find("ShopItem/BuyButton").GetComponent<UIButton>();
        transform.Find("Spr_zekou").gameObject.SetActive(true);
        itemArr = MallManager.instance.mallDiamondList;
        updateMsg();

        EventDelegate.Add(buyBtn.onClick, buyBtnEvent);
        // Hides the buy button for a one-time pack the player has already bought, so a freshly
        // built cell can't offer it again.
        if (itemArr[itemID].price < 1 && itemArr[itemID].price > 0 && DataManager.instance.dataAI.m_bIsBoughtDiamonds)
        {
            buyBtn.gameObject.SetActive(false);
        }
    }
        
    private void updateMsg()
    {
        itemIco.spriteName = itemArr[itemID].ico;
        itemLabel.text = itemArr[itemID].name;
        itemDep.text = itemArr[itemID].effect;
        moneyIco.gameObject.SetActive(false);
        // The price is shown in yuan with the currency icon hidden, and the label is then centred
        // at x = 0.
        buyLabel.text = itemArr[itemID].price.ToString() + "元";

        Vector3 labelPos = this.buyLabel.transform.localPosition;
        labelPos.x = 0;
        buyLabel.transform.localPosition = labelPos;
    }

    private void buyBtnEvent()
    {
        // The index passed on is the entry's position in the config's diamond array, found with
        // Array.IndexOf, not itemID itself. PaySuccess is handed over here as the payment
        // callback.
        SdkMgr.GetMgr().Pay.Pay("diamond", false, System.Array.IndexOf(MallConfig.config.MallAttr.Diamond, itemArr[itemID]), itemArr[itemID].price, PaySuccess);
        DataEyeSDK.instance.CustomEvent(itemArr[itemID].effect,"点击");
        Sound.getInstance().Play("voice_click", 1, false);
    }

    void PaySuccess()
    {
        if (itemArr[itemID].price < 1 && itemArr[itemID].price > 0)
        {
            DataManager.instance.dataAI.m_bIsBoughtDiamonds = true;
            MallManager.instance.OnBuyOneTimesDiamond();
            buyBtn.gameObject.SetActive(false);
        }
        if (!DataManager.instance.dataAI.isFirstPay)
        {
        }
        DataManager.instance.dataAI.star += itemArr[itemID].GiftStarNum;
        DataManager.instance.dataAI.diamond += itemArr[itemID].num;
        DataManager.instance.dataAI.m_mainTaskData.buyDiamondNum += 1;
       

        CharacterListPanel.instance.UpdateFirstPayBtn(-1);

        DataEyeSDK.instance.CustomEvent(itemArr[itemID].effect, "购买成功");
        DataEyeSDK.instance.gainStar("商城购买星星",itemArr[itemID].GiftStarNum);
        DataEyeSDK.instance.gainDiamond("商城购买钻石",itemArr[itemID].num);
        DataEyeSDK.instance.onChargeOnlySuccess(itemArr[itemID].price, "手机充值");

        MoneyPanel.UpdateCurrentShow();
        Sound.getInstance().Play("voice_buy", 1, false);
    }
}
