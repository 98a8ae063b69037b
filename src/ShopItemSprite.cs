/*
 * Drives one consumable-item cell in the shop grid, reading its entry from MallManager's item list
 * at itemID. Entries with buy_way at most 1 are paid in diamonds deducted through MoneyPanel, and
 * the others go through the SdkMgr payment in yuan. Both paths end in PaySuccess, which grants the
 * item, updates task progress and analytics, and refreshes the owned-count badge shown on the
 * first two diamond-priced cells.
 */
using UnityEngine;
using GameLib.Event;

public class ShopItemSprite : MonoBehaviour
{
    public int itemID;
    private UISprite itemIco;
    private UISprite moneyIco;
    private UILabel buyLabel;
    private UILabel itemLabel;
    private UILabel itemDep;
    private UIButton buyBtn;
    private UILabel num_lab;
    /// <summary>
    /// True only for diamond-priced entries with itemID 0 or 1. It gates the owned-count badge and
    /// its refresh.
    /// </summary>
    bool isShowNum_b = false;
    /// <summary>
    /// Chosen once in Start from buy_way, then read by updateMsg and buyBtnEvent.
    /// </summary>
    bool isCostRMB_b;
    private Schemas.MallConfigMallAttrItem[] itemArr;

    void Start()
    {
        itemIco = transform.Find("ShopItem/ItemIco").GetComponent<UISprite>();
        itemLabel = transform.Find("ShopItem/ItemLabel").GetComponent<UILabel>();
        itemDep = transform.Find("ShopItem/ItemDep").GetComponent<UILabel>();
        moneyIco = transform.Find("ShopItem/BuyButton/MoneyIco").GetComponent<UISprite>();
        buyLabel = transform.Find("ShopItem/BuyButton/BuyLabel").GetComponent<UILabel>();
        buyBtn = transform.Find("ShopItem/BuyButton").GetComponent<UIButton>();
        itemArr = MallManager.instance.mallItemList;
        num_lab = transform.FindChild("ShopItem/num_spr/num_lab").GetComponent<UILabel>();

        if (itemArr[itemID].buy_way <= 1)
        {
            if (itemID <= 1)
            {
                transform.FindChild("ShopItem/num_spr").gameObject.SetActive(true);
                isShowNum_b = true;
            }
            isCostRMB_b = false;
        }
        else
        {
            isCostRMB_b = true;
        }

        updateMsg();
        updateNumCount();

        EventDelegate.Add(buyBtn.onClick, buyBtnEvent);
    }

    /// <summary>
    /// Refreshes the owned count each time the cell is re-enabled. On the first enable, Start
    /// hasn't run yet and isShowNum_b is still false, so the uncached num_lab is not touched.
    /// </summary>
    void OnEnable()
    {
        updateNumCount();
    }

    private void updateMsg()
    {
        itemIco.spriteName = itemArr[itemID].ico;

        itemLabel.text = itemArr[itemID].name;
        itemDep.text = itemArr[itemID].effect;
        // Default diamond label: the "n0" format adds group separators for the current culture,
        // for example ×1,200. The yuan branch below overwrites it.
        this.buyLabel.text = "×" + itemArr[itemID].price.ToString("n0");

        if (isCostRMB_b)
        {
            moneyIco.gameObject.SetActive(false);
            buyLabel.text = itemArr[itemID].price.ToString() + "元";
            Vector3 labelPos = this.buyLabel.transform.localPosition;
            labelPos.x = 0;
            buyLabel.transform.localPosition = labelPos;
        }
        else
        {
            moneyIco.spriteName = "icoDiamond";
        }
    }

    private void updateNumCount()
    {
        if (isShowNum_b)
        {
            num_lab.text = DataManager.instance.getDataToolAoto(itemArr[itemID].id).ToString();
        }
    }

    private void buyBtnEvent()
    {
        if (isCostRMB_b)
        {
            SdkMgr.GetMgr().Pay.Pay("itemshop", false, itemID, itemArr[itemID].price, PaySuccess); 
        }
        else
        {
            // The diamond path grants and saves only when updateUIMoney reports that the deduction
            // succeeded; a false result changes nothing here.
            if (MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, (-1) * itemArr[itemID].price) == true)
            {
                PaySuccess();
                DataManager.instance.SaveData();
            }
        }
    }

    void PaySuccess()
    {
        // Item index 2 increments a main-task counter instead of adding to the tool inventory.
        if (itemID == 2)
        {
            DataManager.instance.dataAI.m_mainTaskData.buyThreeLoveBug++;
        }
        else
        {
            DataManager.instance.upDataToolAoto(itemArr[itemID].id, itemArr[itemID].num);
        }
        MainTaskManager.GetInstance().JudgeUIComplete();
        DataEyeSDK.instance.lostDiamond("商城购买道具消耗钻石", itemArr[itemID].price);
        DataEyeSDK.instance.ItemBuy(itemArr[itemID].name,"消耗品",itemArr[itemID].num,itemArr[itemID].price,"钻石","商城购买");
        DataEyeSDK.instance.onChargeOnlySuccess(itemArr[itemID].price, "手机充值");
        updateNumCount();
        // A purchase whose id matches the item manager's entry at threeLoveBag_constId also adds 5
        // hearts.
        if(itemArr[itemID].id == ItemMannger.instance.itemList[ItemMannger.instance.threeLoveBag_constId].id)
        {
            DataManager.instance.dataAI.m_heartData.OnAddHeart(5);
        }
        Sound.getInstance().Play("voice_buy", 1, false);
    }
}
