/*
 * Holds the saved visibility flag for each gift package and the countdown for the novice package.
 * Every flag starts true, and SetPackageViewStage and GetPackageViewStage map a package type to
 * its flag. The countdown keeps the remaining seconds in m_nLiftSeconds and the time of the last
 * update in m_lgLastSeconds. UpdateLeftNoviceTime and SetNoviceLiftTime both hide the novice
 * package once the count reaches zero or less.
 */
using UnityEngine;

public class PackageSaveData
{
    //第一次充值大礼包
    public bool m_bIsFristPay = true;
    //队长一直购买
    public bool m_bIsCaptain = true;
    //破限高手礼包
    public bool m_bIsGoodPaly = true;
    //mega安吉拉大礼包
    public bool m_bIsAnjila = true;
    //新手礼包
    public bool m_bIsNovice = true;

    //哪儿-所有礼包（海盗+队长+乔巴）
    public bool m_bIsNaerAll = true;
    //江湖英雄-所有礼包（勇者+法师+圣骑士）
    public bool m_bIsChildAll = true;

    //战斗礼包（4个道具）
    public bool m_bIsResource = true;
    //复活礼包（2个道具）
    public bool m_bIsRevive = true;


    //上次刷新时间
    public long m_lgLastSeconds = System.DateTime.Now.Ticks;

    //预设3天
    private int m_nLiftSeconds = 3*24*60*60;

    public PackageSaveData()
    {
    }

    #region 设置礼包显示状态
    /// <summary>
    /// Types without a case here leave every flag unchanged.
    /// </summary>
    public void SetPackageViewStage(EnPackageViewType en_type, bool b_value)
    {
        switch (en_type)
        {
            case EnPackageViewType.AnjilaPackage:
                m_bIsAnjila = b_value;
                break;
            case EnPackageViewType.CaptainPackage:
                m_bIsCaptain = b_value;
                break;
            case EnPackageViewType.FristPayPackage:
                m_bIsFristPay = b_value;
                break;
            case EnPackageViewType.GoodPlayPackage:
                break;
            case EnPackageViewType.NovicePackage:
                m_bIsNovice = b_value;
                break;
            case EnPackageViewType.ChildPackage:
                m_bIsChildAll = b_value;
                break;
            case EnPackageViewType.NaerPackage:
                m_bIsNaerAll = b_value;
                break;
            case EnPackageViewType.ResourcePackage:
                m_bIsResource = b_value;
                break;
            case EnPackageViewType.RevivePacakge:
                m_bIsRevive = b_value;
                break;
            default:
                break;
        }
    }
    #endregion

    #region 获取礼包显示状态
    public bool GetPackageViewStage(EnPackageViewType en_type)
    {
        // Types without a case report false, which callers treat as not shown.
        bool b_value = false;
        switch (en_type)
        {
            case EnPackageViewType.AnjilaPackage:
                b_value = m_bIsAnjila;
                break;
            case EnPackageViewType.CaptainPackage:
                b_value = m_bIsCaptain;
                break;
            case EnPackageViewType.FristPayPackage:
                b_value = m_bIsFristPay;
                break;
            case EnPackageViewType.GoodPlayPackage:
                b_value = m_bIsGoodPaly;
                break;
            case EnPackageViewType.NovicePackage:
                b_value = m_bIsNovice;
                break;
            case EnPackageViewType.NaerPackage:
                b_value = m_bIsNaerAll;
                break;
            case EnPackageViewType.ChildPackage:
                b_value = m_bIsChildAll;
                break;
            case EnPackageViewType.ResourcePackage:
                b_value = m_bIsResource;
                break;
            case EnPackageViewType.RevivePacakge:
                b_value = m_bIsRevive;
                break;
            default:
                break;
        }
        return b_value;
    }
    #endregion

    #region 推出游戏后刷新新手礼包的剩余时间
    public void UpdateLeftNoviceTime()
    {
        // Whole seconds elapsed in local time since the last stamp; the cast drops any fraction.
        // Example: from 259200 seconds, a gap of 100000 leaves 159200, and a gap of 300000 leaves
        // -40800 and hides the novice package.
        int n_leftsec = (int)(System.DateTime.Now - new System.DateTime(m_lgLastSeconds)).TotalSeconds;
        m_nLiftSeconds = m_nLiftSeconds - n_leftsec;
        if (m_nLiftSeconds <= 0)
        {
            SetPackageViewStage(EnPackageViewType.NovicePackage, false);
        }
        // The stamp is reset so the next call counts only the time from now, and no interval is
        // subtracted twice.
        m_lgLastSeconds = System.DateTime.Now.Ticks;
    }
    #endregion

    #region 获取和设置新手礼包的剩余时间
    public int GetNoviceLiftTime()
    {
        // Returns the count as of the last update, with no time subtracted for the interval since
        // then.
        return m_nLiftSeconds;
    }
    public void SetNoviceLiftTime(int n_value)
    {
        // As in UpdateLeftNoviceTime, zero or less hides the novice package, and the timestamp
        // restarts from now.
        m_nLiftSeconds = n_value;
        if (m_nLiftSeconds <= 0)
        {
            SetPackageViewStage(EnPackageViewType.NovicePackage, false);
        }
        m_lgLastSeconds = System.DateTime.Now.Ticks;
    }
    #endregion
}
