using UnityEngine;
using Schemas;

/// <summary>
/// Lazy singleton over the shop sections of MallConfig: star, diamond and item offers.
/// </summary>
public class MallManager
{
    public Schemas.MallConfigMallAttrStar[] mallStarList;
    public Schemas.MallConfigMallAttrDiamond[] mallDiamondList;
    public Schemas.MallConfigMallAttrItem[] mallItemList;
    private bool m_bRemovedOneTimesStars=false;
    private bool m_bRemovedOneTimesDiamond = false;

    private static MallManager _instance;
    public MallManager()
    {
        init();
    }

    public static MallManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MallManager();
            }
            return _instance;
        }
    }

    void init()
    {
        // Reloads the config every time an instance is built. The arrays below are the config's
        // own arrays, not copies.
        MallConfig.loadFromLocal();
        mallStarList = MallConfig.config.MallAttr.Star;
        mallDiamondList = MallConfig.config.MallAttr.Diamond;
        mallItemList = MallConfig.config.MallAttr.Item;
    }

    /// <summary>
    /// A one-time offer (price between 0 and 1) leaves the list once it is bought. The list is
    /// replaced, not changed in place, so the shop sprites holding the old array keep their indexes.
    /// </summary>
    public void OnBuyOneTimesDiamond()
    {
        if (!m_bRemovedOneTimesDiamond)
        {
            mallDiamondList = System.Array.FindAll(mallDiamondList, item => !(item.price > 0 && item.price < 1));
            m_bRemovedOneTimesDiamond = true;
        }
    }

    public void OnBuyOneTimesStars()
    {
        if (!m_bRemovedOneTimesStars)
        {
            mallStarList = System.Array.FindAll(mallStarList, item => !(item.price > 0 && item.price < 1));
            m_bRemovedOneTimesStars = true;
        }
    }

}
