/*
 * Summarises the gifts collected during a run. Awake reads GameGiftControl's list, merges entries
 * of the same kind by icon name into dic_getGift, lays out one slot per kind and fills in each
 * slot's icon and label. Nothing is granted until OnClickGetBtn, which adds the merged counts to
 * dataAI, clears the control's list and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGiftPanel : PanelBase
{
    /// <summary>
    /// Data for one display slot; m_nCount grows as more gifts with the same icon are merged in.
    /// </summary>
    class GiftInfo
    {
        public string m_strName;
        public string m_strIconName;
        public int m_nCount;
    }

    List<GameGiftType> m_listGetGift;
    /// <summary>
    /// Keyed by icon name. The switch below assigns only three icon names, which matches the one-,
    /// two- and three-slot layouts further down.
    /// </summary>
    Dictionary<string, GiftInfo> dic_getGift = new Dictionary<string, GiftInfo>();
    void Awake()
    {
        // This is the control's own list object, not a copy.
        m_listGetGift = GameGiftControl.GetInstance().GetGameGift();
        int giftCount = m_listGetGift.Count;
        for (int i = 0; i < giftCount; i++)
        {
            GiftInfo gift = new GiftInfo();
            switch (m_listGetGift[i])
            {
                case GameGiftType.Diamond_1:
                    gift.m_strIconName = "lb_zuanshi";
                    gift.m_strName = "钻石";
                    gift.m_nCount = 1;
                    break;
                case GameGiftType.Star_100:
                    gift.m_strIconName = "lb_xing";
                    gift.m_strName = "星星";
                    gift.m_nCount = 100;
                    break;
                case GameGiftType.Star_200:
                    gift.m_strIconName = "lb_xing";
                    gift.m_strName = "星星";
                    gift.m_nCount = 200;
                    break;
                case GameGiftType.Cart_1:
                    gift.m_strIconName = "lb_kapai";
                    gift.m_strName = "卡片";
                    gift.m_nCount = 1;
                    break;
                case GameGiftType.Cart_2:
                    gift.m_strIconName = "lb_kapai";
                    gift.m_strName = "卡片";
                    gift.m_nCount = 2;
                    break;
            }

            if (gift != null)
            {
                // Merging example: Cart_1 followed by Cart_2 gives one lb_kapai entry with count
                // 3, keeping the first entry's name.
                if (!this.dic_getGift.ContainsKey(gift.m_strIconName))
                {
                    this.dic_getGift.Add(gift.m_strIconName, gift);
                }
                else
                {
                    this.dic_getGift[gift.m_strIconName].m_nCount += gift.m_nCount;
                }
            }
        }

        // 获取物品总数量
        UILabel lab_giftCount = transform.Find("Spr_bg/Lab_dic/Lab_count").gameObject.GetComponent<UILabel>();
        // Shows how many gifts were collected, meaning entries in the list, not the merged total.
        // For example, three gifts stacked into two kinds still show 3.
        lab_giftCount.text = string.Format("{0}", giftCount);

        // 根据获得的物品类型配置位置
        List<float> list_posX = new List<float>();
        int n_getItemTotalNum = this.dic_getGift.Count;
        // Fixed x offsets for one, two or three slots, spread around zero.
        if (n_getItemTotalNum == 1)
        {
            list_posX.Add(0.0f);
        }
        else if (n_getItemTotalNum == 2)
        {
            list_posX.Add(-86.0f);
            list_posX.Add(96.0f);
        }
        else if (n_getItemTotalNum == 3)
        {
            list_posX.Add(-126.0f);
            list_posX.Add(0.0f);
            list_posX.Add(130.0f);
        }

        // 配置物品
        List<GameObject> list_activeGitf = new List<GameObject>();
        // The existing Spr_gift_0 serves as the first slot and as the template cloned for the
        // rest. Each clone is given the same parent and moved only along x.
        list_activeGitf.Add(transform.Find("Spr_bg/Container/Spr_gift_0").gameObject);
        Vector3 v3_pos = list_activeGitf[0].transform.localPosition;
        v3_pos.x = list_posX[0];
        list_activeGitf[0].transform.localPosition = v3_pos;
        for (int i = 1; i < n_getItemTotalNum; i++)
        {
            list_activeGitf.Add(Instantiate(list_activeGitf[0]) as GameObject);
            list_activeGitf[i].transform.name = "Spr_gift_" + i;
            list_activeGitf[i].transform.parent = list_activeGitf[0].transform.parent;
            v3_pos = list_activeGitf[i].transform.localPosition;
            v3_pos.x = list_posX[i];
            list_activeGitf[i].transform.localPosition = v3_pos;
        }

        int m_index = 0;
        // Slots are filled in the dictionary's enumeration order, one per kind. Each is labelled
        // with its name followed by X and the merged total, for example X3.
        foreach(KeyValuePair<string, GiftInfo> item in this.dic_getGift)
        {
            UISprite spr_giftIcon = list_activeGitf[m_index].GetComponent<UISprite>();
            spr_giftIcon.spriteName = item.Value.m_strIconName;
            UILabel lab_giftIcon= list_activeGitf[m_index].transform.Find("Lab_gift").GetComponent<UILabel>();
            lab_giftIcon.text = string.Format("{0} X{1}", item.Value.m_strName, item.Value.m_nCount);
            ++m_index;
        }

        Sound.getInstance().Play("voice_naezhi");
    }

    public void OnClickGetBtn()
    {
        // 获得物品
        foreach(KeyValuePair<string, GiftInfo> item in this.dic_getGift)
        {
            // Rewards are matched by icon name, the same key that was used when merging.
            switch (item.Value.m_strIconName)
            {
                case "lb_zuanshi":
                    DataManager.instance.dataAI.diamond += item.Value.m_nCount;
                    break;
                case "lb_xing":
                    DataManager.instance.dataAI.star += item.Value.m_nCount;
                    break;
                case "lb_kapai":
                    DataManager.instance.dataAI.m_nCartCount += item.Value.m_nCount;
                    break;
            }
        }

        // Clearing here also empties m_listGetGift, because both refer to the same list.
        GameGiftControl.GetInstance().CleanGameGift();
        ClearPagePanel.OnOpenPackagePlane();
        UIManager.getInstance().activePanel("GameGiftPanel", false);
        Sound.getInstance().Play("voice_denglu");
    }
}
