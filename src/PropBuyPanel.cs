/*
 * Sells a pack of three of one in-game prop, chosen by the static curPropType that callers set
 * before opening the panel. Awake sets the icon, description, price and currency for that prop. It
 * also disables buying when the player cannot afford it, unless m_bIsInfiniteResource is on.
 * Either button resets curPropType and sets the time scale back to 1, and buying also asks an open
 * PropPanel to run the prop.
 */
using UnityEngine;

public class PropBuyPanel : PanelBase
{
    int m_buyMoney; //购买的钱或者钻石
    DataManager.MoneyType m_moneyType;
    /// <summary>
    /// Pack size; the star prices below are multiplied by it, while the diamond price is fixed.
    /// </summary>
    int m_nBuyCount = 3;    //默认购买3个

    /// <summary>
    /// Static so that Awake can read it; it is reset to None whichever way the panel closes.
    /// </summary>
    public static PropsState curPropType = PropsState.None;
    void Awake()
    {
        UIButton btn_buy = transform.Find("Btn_buy").GetComponent<UIButton>();
        EventDelegate.Add(btn_buy.onClick, OnClickBuyBtn);

        UIButton btn_close = transform.Find("Btn_close").GetComponent<UIButton>();
        EventDelegate.Add(btn_close.onClick, OnClickCloseBtn);

        string spr_icon = null;
        string str_des = null;
        // Prices: Resist is 1000x3 = 3000 stars, AbsorbStars is 2000x3 = 6000 stars, and
        // DoubleStars is a flat 5 diamonds.
        switch (curPropType)
        {
            case PropsState.Resist:
                spr_icon = "jineng_hudun";
                str_des = "保护罩道具X" + m_nBuyCount;
                m_moneyType = DataManager.MoneyType.star;
                m_buyMoney = 1000 * m_nBuyCount;
                break;
            case PropsState.AbsorbStars:
                spr_icon = "jineng_X2";
                str_des = "吸附道具X" + m_nBuyCount;
                m_moneyType = DataManager.MoneyType.star;
                m_buyMoney = 2000 * m_nBuyCount;
                break;
            case PropsState.DoubleStars:
                spr_icon = "jineng_qiang";
                str_des = "双倍星星道具X" + m_nBuyCount;
                m_moneyType = DataManager.MoneyType.diamond;
                m_buyMoney = 5;
                break;
        }

        if (spr_icon != null)
        {
            UISprite spr_buyIcon = transform.Find("wid_bg/Spr_icon").GetComponent<UISprite>();
            spr_buyIcon.spriteName = spr_icon;

            UILabel lab_des = transform.Find("wid_bg/Lab_des").GetComponent<UILabel>();
            lab_des.text = str_des;

            // 图片配置
            string str_costMoneyIcon = null;
            UISprite spr_costMoney = transform.Find("wid_bg/Spr_num/Spr_money").GetComponent<UISprite>();
            if(m_moneyType == DataManager.MoneyType.diamond)
            {
                str_costMoneyIcon = "icoDiamond";
            }
            else if(m_moneyType == DataManager.MoneyType.star)
            {
                str_costMoneyIcon = "icoStar";
            }
            spr_costMoney.spriteName = str_costMoneyIcon;

            UILabel lab_costMoney = transform.Find("wid_bg/Spr_num/Lab_money").GetComponent<UILabel>();
            lab_costMoney.text = "X" + m_buyMoney;


            // 判断货币是否足够
            int n_hasMoney = 0;
            if (m_moneyType == DataManager.MoneyType.diamond)
            {
                n_hasMoney = DataManager.instance.dataAI.diamond;
            }
            else if (m_moneyType == DataManager.MoneyType.star)
            {
                n_hasMoney = DataManager.instance.dataAI.star;
            }
            // Example: a player holding 3000 stars against a 6000 price gets a disabled button and
            // the star tip. With infinite resources this check is skipped.
            if (m_buyMoney > n_hasMoney && !DataManager.instance.dataAI.m_bIsInfiniteResource)
            {
                UILabel lab_noMoneyTips = transform.Find("Lab_noMoney").GetComponent<UILabel>();
                if (m_moneyType == DataManager.MoneyType.star)
                {
                    lab_noMoneyTips.text = "星星不足,请前往商城购买";
                }
                else if (m_moneyType == DataManager.MoneyType.diamond)
                {
                    lab_noMoneyTips.text = "钻石不足,请前往商城购买";
                }
                lab_noMoneyTips.gameObject.SetActive(true);
                btn_buy.SetState(UIButtonColor.State.Disabled, true);
                btn_buy.enabled = false;
            }
            else
            {
                transform.Find("Lab_noMoney").gameObject.SetActive(false);
            }
        }
        else
        {
            // Any other prop type, including None, closes the panel at once.
            OnClickCloseBtn();
        }
    }

    void OnClickBuyBtn()
    {
        // The prop is added only if upDataMoney reports that the deduction succeeded; the steps
        // after this block run either way.
        if (DataManager.instance.upDataMoney(m_moneyType, m_buyMoney * (-1)))
        {
            switch (curPropType)
            {
                case PropsState.DoubleStars:
                    DataManager.instance.dataAI.m_nPropDoubleCount += m_nBuyCount;
                    break;
                case PropsState.AbsorbStars:
                    DataManager.instance.dataAI.m_nPropAdsorbCount += m_nBuyCount;
                    break;
                case PropsState.Resist:
                    DataManager.instance.dataAI.m_nPropShieldCount += m_nBuyCount;
                    break;
            }
        }

        // The time scale is set back to 1 whether or not the purchase went through.
        Time.timeScale = 1;

        GameObject go_PropPanel = UIManager.getInstance().GetUIByName("PropPanel");
        if (go_PropPanel != null)
        {
            // PropPanel is told to run curPropType before it is reset just below, so this call
            // must stay above the reset.
            go_PropPanel.GetComponent<PropPanel>().RunProp(curPropType);
        }
        curPropType = PropsState.None;
        UIManager.getInstance().activePanel("PropBuyPanel", false);
    }

    void OnClickCloseBtn()
    {
        curPropType = PropsState.None;
        UIManager.getInstance().activePanel("PropBuyPanel", false);
        Time.timeScale = 1.0f;
    }


}
