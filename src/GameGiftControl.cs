/*
 * Lazily created singleton that holds the in-run gifts collected so far and rolls random rewards.
 * AddGameGift appends one roll from GetRandGameGift. GameGiftPanel later reads that same list
 * through GetGameGift and, after granting, empties it with CleanGameGift. GetBossRandGameGift uses
 * a separate table, is called directly by BossGiftPanel and never touches the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Schemas;

public class GameGiftControl {

    List<GameGiftType> m_listGift;
    public GameObject m_goGift;       //抽奖盒子

    private GameGiftControl()
    {
        m_listGift = new List<GameGiftType>();
    }

    private static GameGiftControl _instance = null;
    public static GameGiftControl GetInstance()
    {
        if (_instance == null)
            _instance = new GameGiftControl();
        return _instance;
    }

    #region 游戏内礼物
    /// <summary>
    /// 清除游戏内礼物
    /// </summary>
    public void CleanGameGift()
    {
        m_listGift.Clear();
        // Only drops the reference; unlike OnHideGiftGameObject, it does not destroy the box
        // object.
        m_goGift = null;
    }

    /// <summary>
    /// 增加游戏内礼物
    /// </summary>
    public void AddGameGift()
    {
        m_listGift.Add(GetRandGameGift());
    }

    /// <summary>
    /// 隐藏礼物盒子
    /// </summary>
    public void OnHideGiftGameObject()
    {
        if(m_goGift != null)
        {
            GameObject.Destroy(m_goGift.gameObject);
            m_goGift = null;
        }
    }

    /// <summary>
    /// 获得一个随机物品
    /// </summary>
    /// <returns></returns>
    public GameGiftType GetRandGameGift()
    {
        // Unity's integer Random.Range excludes the upper bound, so n_rand is 0..99 and the last
        // branch always matches. The split is Diamond_1 0-10 (11%), Cart_1 11-40 (30%), Cart_2
        // 41-60 (20%), Star_200 61-80 (20%) and Star_100 81-99 (19%).
        int n_rand = Random.Range(0, 100);
        GameGiftType en_getItemType = GameGiftType.Nont;
        if(n_rand <= 10)
        {
            en_getItemType = GameGiftType.Diamond_1;
        }
        else if(n_rand <= 40)
        {
            en_getItemType = GameGiftType.Cart_1;
        }
        else if (n_rand <= 60)
        {
            en_getItemType = GameGiftType.Cart_2;
        }
        else if (n_rand <= 80)
        {
            en_getItemType = GameGiftType.Star_200;
        }
        else if (n_rand <= 100)
        {
            en_getItemType = GameGiftType.Star_100;
        }

        return en_getItemType;
    }
    #endregion

    #region Boss
    public GameGiftType GetBossRandGameGift()
    {
        GameGiftType en_giftType = GameGiftType.Nont;
        // Uses the same 0..99 range: Diamond_1 0-10 (11%), Star_200 11-30 (20%), Cart_2 31-70
        // (40%), Cart_3 71-80 (10%), Cart_5 81-90 (10%) and Star_300 91-99 (9%).
        int n_rand = Random.Range(0, 100);

        if (n_rand <= 10)
        {
            en_giftType = GameGiftType.Diamond_1;
        }
        else if (n_rand <= 30)
        {
            en_giftType = GameGiftType.Star_200;
        }
        else if (n_rand <= 70)
        {
            en_giftType = GameGiftType.Cart_2;
        }
        else if (n_rand <= 80)
        {
            en_giftType = GameGiftType.Cart_3;
        }
        else if (n_rand <= 90)
        {
            en_giftType = GameGiftType.Cart_5;
        }
        else if (n_rand <= 100)
        {
            en_giftType = GameGiftType.Star_300;
        }

        return en_giftType;
    }
    #endregion

    public List<GameGiftType> GetGameGift()
    {
        // Returns the live list itself, so callers see later additions, and CleanGameGift empties
        // what they hold too.
        return m_listGift;
    }



}
