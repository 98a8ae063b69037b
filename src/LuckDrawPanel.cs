/*
 * Runs the star-priced treasure box. A click pays 2000 stars for a single draw while
 * dataAI.m_bOpenOnceBox is set, or ten times that for a ten-draw otherwise. After payment both
 * buttons are locked and the box shakes for two seconds. OnFlyItemOneByOne then draws prizes from
 * LuckDrawControl, grants each one as it is shown and flies it into a two-column grid. The buttons
 * unlock and data is saved only at the end of that coroutine chain, and the next paid click
 * destroys the previous prizes' objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Schemas;

public class LuckDrawPanel : PanelBase
{
    UIButton m_btnOpen;                 //打开的按钮
    UISprite m_sprBtnPic;               //开随机/开一次 图片
    UIButton m_btnClose;                //关闭按钮
    UILabel m_labTips;                  //提示文本
    UILabel m_labUseMoney;              //花费的文本
    UISprite m_sprBox;                  //宝箱
    TweenRotation m_tweBox;             //摇晃动画
    GameObject m_goItemCopy;            //奖励子对象复制对象
    List<GameObject> m_listGoItem;      //奖励子对象列表

    /// <summary>
    /// Price of one draw; the ten-draw costs ten times this, 20000 stars.
    /// </summary>
    int m_nUseMoneyOnce = 2000;      //一次开箱花费的星星

	// Use this for initialization
    void Awake()
    {
        m_btnOpen = transform.Find("Btn_open").GetComponent<UIButton>();                     //打开按钮
        EventDelegate.Add(m_btnOpen.onClick, OnClickBoxBtn);                                 //添加事件
        m_sprBtnPic = m_btnOpen.transform.GetComponent<UISprite>();                          //改变按钮图片
        m_labUseMoney = m_btnOpen.transform.Find("Lab_money").GetComponent<UILabel>();       //花费文本
        // The single-draw flag picks the button picture and the price shown. When the flag is
        // clear, only the price text (20000) is set here, and the button keeps whatever sprite it
        // already has.
        if (DataManager.instance.dataAI.m_bOpenOnceBox)
        {
            m_sprBtnPic.spriteName = "kaiyichi";
            m_labUseMoney.text = string.Format("所需星星{0}", m_nUseMoneyOnce);
        }
        else
        {
            m_labUseMoney.text = string.Format("所需星星{0}", m_nUseMoneyOnce * 10);
        }


        m_btnClose = transform.Find("Spr_con/Btn_close").GetComponent<UIButton>();          //关闭按钮
        EventDelegate.Add(m_btnClose.onClick, OnClickCloseBtn);                             //添加事件

        m_labTips = transform.Find("Spr_con/Lab_tips_0").GetComponent<UILabel>();           //提示

        m_sprBox = transform.Find("Spr_con/Spr_box").GetComponent<UISprite>();              //宝箱
        m_tweBox = m_sprBox.GetComponent<TweenRotation>();
        // The shake tween stays off until a paid click starts it.
        m_tweBox.enabled = false;

        m_goItemCopy = transform.Find("Spr_con/Spr_item").gameObject;                       //奖励复制对象
        // The template stays hidden; each prize is a clone that is activated on its own.
        m_goItemCopy.SetActive(false);
	}

    void Start()
    {
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    void OnClickCloseBtn()
    {
        UIManager.getInstance().activePanel("LuckDrawPanel", false);
    }

    /// <summary>
    /// 点击开箱按钮
    /// </summary>
    void OnClickBoxBtn()
    {
        // The price is passed as a negative change: -2000 for one draw, -20000 for ten.
        int cost_money = m_nUseMoneyOnce * (-1);
        if (!DataManager.instance.dataAI.m_bOpenOnceBox)
        {
            cost_money *= 10;
        }
        // updateUIMoney's result gates everything below, so a failed deduction leaves the panel
        // and its buttons as they were.
        if (MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.star, cost_money))   //成功扣除星星后进行后续操作
        {
            // Prizes from the previous opening stay on screen until the next paid click removes
            // them here.
            if (m_listGoItem != null)
            {
                int n_goItemCount = m_listGoItem.Count;
                for (int i = 0; i < n_goItemCount;++i )
                {
                    Destroy(m_listGoItem[i].gameObject);
                }
                m_listGoItem.Clear();
                m_listGoItem = null;
            }

            // Both buttons are disabled here and re-enabled only at the end of OnFlyItemOneByOne.
            m_btnOpen.enabled = false;
            m_btnOpen.state = UIButtonColor.State.Disabled;
            m_btnClose.enabled = false;
            m_btnClose.state = UIButtonColor.State.Disabled;

            m_tweBox.enabled = true;
            m_tweBox.PlayForward();

            StartCoroutine(OnAfterShakeBox());
        }
    }

    /// <summary>
    /// 开箱子后
    /// </summary>
    /// <returns></returns>
    IEnumerator OnAfterShakeBox()
    {
        // The box shakes for two seconds before the tween is stopped and the box switches to its
        // open sprite, size and position.
        yield return new WaitForSeconds(2.0f);
        m_tweBox.enabled = false;
        m_sprBox.transform.rotation = new Quaternion(0, 0, 0, 0);
        m_sprBox.spriteName = "baoxiang_open";
        m_sprBox.SetDimensions(251, 230);
        m_sprBox.transform.localPosition = new Vector3(0.0f, -206.0f, 0.0f);
        m_labTips.gameObject.SetActive(false);

        StartCoroutine(OnFlyItemOneByOne());
    }

    /// <summary>
    /// 逐个飞行道具
    /// </summary>
    /// <returns></returns>
    IEnumerator OnFlyItemOneByOne()
    {
        m_listGoItem = new List<GameObject>();
        List<LuckConfigLuckLibraryLuckItem> list_itemInfo = new List<LuckConfigLuckLibraryLuckItem>();
        // 判断开箱方式
        if (DataManager.instance.dataAI.m_bOpenOnceBox)
        {
            list_itemInfo.Add(LuckDrawControl.GetInstance().GetOneLuckItem(EnLuckLibraryType.Nont));
            // Clearing the flag means the next click costs 20000 stars and draws ten prizes.
            DataManager.instance.dataAI.m_bOpenOnceBox = false;
        }
        else
        {
            list_itemInfo = LuckDrawControl.GetInstance().GetTenLuckItem();
        }


        // Waits one frame before the first prize is spawned.
        yield return 0;         //等待下一帧执行
        int n_itemCount = list_itemInfo.Count;
        LuckConfigLuckLibraryLuckItem item_infoTemp = null;
        for (int i = 0; i < n_itemCount;++i )
        {
            item_infoTemp = list_itemInfo[i];
            // OnBeginFlyItem both grants the prize and starts its flight. Each next prize follows
            // 0.2 seconds later, so ten prizes take about two seconds to launch.
            OnBeginFlyItem(item_infoTemp, i);
            yield return new WaitForSeconds(0.2f);   //等待0.2秒在开始下一个物插飞行
        }

        // After the last prize is launched, the box returns to its closed sprite, size and
        // position.
        m_sprBox.spriteName = "baoxiang_close";
        m_sprBox.SetDimensions(190, 170);
        m_sprBox.transform.localPosition = new Vector3(0.0f, -238.0f, 0.0f);

        m_btnOpen.enabled = true;
        m_btnOpen.state = UIButtonColor.State.Normal;
        // The flag is read again because a single draw has just cleared it. After one draw, the
        // button therefore switches to the ten-draw picture and the 20000 price.
        if (DataManager.instance.dataAI.m_bOpenOnceBox)
        {
            m_sprBtnPic.spriteName = "kaiyichi";
            m_labUseMoney.text = string.Format("所需星星{0}", m_nUseMoneyOnce);
        }
        else
        {
            m_sprBtnPic.spriteName = "kaishichi";
            m_labUseMoney.text = string.Format("所需星星{0}", m_nUseMoneyOnce * 10);
        }

        m_btnClose.enabled = true;
        m_btnClose.state = UIButtonColor.State.Normal;


        // Called with a zero amount after all prizes have been added. SaveData then stores the
        // rewards together with the cleared flag.
        MoneyPanel.instance.updateUIMoney(DataManager.MoneyType.diamond, 0);
        DataManager.instance.SaveData();
    }

    /// <summary>
    /// 开始飞行物
    /// </summary>
    /// <param name="item_info"></param>
    /// <param name="n_index">显示方位索引(2列排列，从左到右，从上到下)</param>
    void OnBeginFlyItem(LuckConfigLuckLibraryLuckItem item_info, int n_index)
    {
        //复制道具父对象
        GameObject goItem = Instantiate(m_goItemCopy) as GameObject;
        // Each clone starts at the box's position and takes the template's parent, scale and
        // rotation.
        goItem.transform.parent = m_goItemCopy.transform.parent;
        goItem.transform.localPosition = m_sprBox.transform.localPosition;          //原始位置
        goItem.transform.localScale = m_goItemCopy.transform.localScale;
        goItem.transform.localRotation = m_goItemCopy.transform.localRotation;
        goItem.transform.name = string.Format("Spr_Item_{0}", n_index);
        goItem.SetActive(true);

        string str_expContent = string.Empty;
        //物品配置
        string str_spriteName = OnGetItem(item_info, out str_expContent);
        UISprite spr_item = goItem.transform.GetComponent<UISprite>();
        spr_item.spriteName = str_spriteName;
        if (item_info.ItemType == (int)EnLuckItemType.Cart)
        {
            // Card prizes get a fixed 53x40 size; other prizes keep the template's size.
            spr_item.SetDimensions(53, 40);
        }

        UILabel lab_exp = goItem.transform.Find("Lab_exp").GetComponent<UILabel>();
        lab_exp.text = str_expContent;

        //设置飞行方向
        Vector3 v3_pos = m_goItemCopy.transform.localPosition;
        // The grid column is index % 2 and the row is index / 2. Example: index 5 lands 184 to the
        // right of and 100 below the template's position.
        v3_pos.x += (n_index % 2) * 184;              //每列间隔184，两列
        v3_pos.y -= (n_index / 2) * 50;              //每行间隔50
        Hashtable ht_itweenArgs = new Hashtable();
        ht_itweenArgs.Add("position", v3_pos);
        // Motion is set by speed rather than time, so farther slots take longer to arrive.
        ht_itweenArgs.Add("speed", 500);
        ht_itweenArgs.Add("islocal", true);
        ht_itweenArgs.Add("easetype", iTween.EaseType.easeOutSine);
        iTween.MoveTo(goItem, ht_itweenArgs);

        // Kept so that the next paid opening can destroy it.
        m_listGoItem.Add(goItem);
    }

    /// <summary>
    /// 物品获取
    /// </summary>
    /// <param name="item_info"></param>
    private string OnGetItem(LuckConfigLuckLibraryLuckItem item_info, out string str_exp)
    {
        string str_spriteName = string.Empty;
        // Unknown item types keep the default label and an empty sprite name, and grant nothing.
        str_exp = "default";
        EnLuckItemType en_itemType = (EnLuckItemType)item_info.ItemType;
        switch (en_itemType)
        {
            case EnLuckItemType.Cart:
                str_spriteName = "lb_kapai";
                DataManager.instance.dataAI.m_nCartCount += item_info.ItemCount;
                str_exp = string.Format("卡牌X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.Diamond:
                str_spriteName = "ICON_zuan_1";
                DataManager.instance.dataAI.diamond += item_info.ItemCount;
                str_exp = string.Format("钻石X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.Energy:
                str_spriteName = "lb_aixing";
                DataManager.instance.dataAI.m_heartData.OnAddHeart(item_info.ItemCount);
                str_exp = string.Format("体力X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.PropAdsord:
                str_spriteName = "jineng_citie";
                DataManager.instance.dataAI.m_nPropAdsorbCount += item_info.ItemCount;
                str_exp = string.Format("磁铁X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.PropDouble:
                str_spriteName = "jineng_X2";
                DataManager.instance.dataAI.m_nPropDoubleCount += item_info.ItemCount;
                str_exp = string.Format("双倍星星X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.PropFly:
                str_spriteName = "jineng_feiji";
                DataManager.instance.dataAI.m_nPropFlyCount += item_info.ItemCount;
                str_exp = string.Format("飞机X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.PropShield:
                str_spriteName = "jineng_hudun";
                DataManager.instance.dataAI.m_nPropShieldCount += item_info.ItemCount;
                str_exp = string.Format("护盾X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.Star:
                str_spriteName = "ICON_xing_1";
                DataManager.instance.dataAI.star += item_info.ItemCount;
                str_exp = string.Format("星星X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.ToolDouble:
                str_spriteName = "icon_djshuangbei";
                // The two tool types go through upDataToolAoto with item ids from ItemMannger,
                // instead of a dataAI counter.
                DataManager.instance.upDataToolAoto(ItemMannger.instance.starlessItem_constId, item_info.ItemCount);
                str_exp = string.Format("全程双倍X{0}", item_info.ItemCount);
                break;
            case EnLuckItemType.ToolScore5:
                str_spriteName = "icon_djfenbei";
                DataManager.instance.upDataToolAoto(ItemMannger.instance.naeBroadItem_constId, item_info.ItemCount);
                str_exp = string.Format("等分倍数+5X{0}", item_info.ItemCount);
                break;
        }
        return str_spriteName;
    }
}
