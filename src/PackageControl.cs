/*
 * Loads gift-package configuration from XML and decides whether a package panel is shown. The
 * singleton is built on the first GetInstance call, which picks the XML file from the pay type
 * SdkMgr reports at that moment. OpenPackageView records the requested type in m_enShowType and
 * opens PackagePanel when save data and the SDK allow it. GetItemList and GetPackageMoney then
 * read the configuration entry for that recorded type, and OnCloseViewDo resets it.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Schemas;
using UnityEngine;

public class PackageControl
{
    private static PackageControl instance;
    private PackageConfig m_packageXMLData;

    private Dictionary<EnPackageViewType, string> m_dicSdkOpenId;

    private PackageControl()
    {
        XmlDocument doc = null;
        // The pay type is read only here, so the chosen file stays in use for the lifetime of the
        // instance.
        if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
        {
            doc = Config.getLocalXmlDoc("/dat/TelPackageConfig.xml");
        }
        else
        {
            doc = Config.getLocalXmlDoc("/dat/PackageConfig.xml");
        }
        MemoryStream stream = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(doc)));
        XmlSerializer xq = new XmlSerializer(typeof(PackageConfig));
        m_packageXMLData = (PackageConfig)xq.Deserialize(stream);

        m_dicSdkOpenId = new Dictionary<EnPackageViewType, string>();
        // SDK ids queried through GetIsOpen for these four package types; every other type has no
        // entry.
        m_dicSdkOpenId.Add(EnPackageViewType.ChildPackage, "23");
        m_dicSdkOpenId.Add(EnPackageViewType.NaerPackage, "24");
        m_dicSdkOpenId.Add(EnPackageViewType.ResourcePackage, "21");
        m_dicSdkOpenId.Add(EnPackageViewType.RevivePacakge, "22");
    }

    public static PackageControl GetInstance()
    {
        if (instance == null)
        {
            instance = new PackageControl();
        }
        return instance;
    }

    public EnPackageViewType m_enShowType
    {
        get;
        private set;
    }

    /// <summary>
    /// 弹出礼包界面(EN_Package type)
    /// </summary>
    public void OpenPackageView(EnPackageViewType en_type, bool b_ignoreGuide = false)
    {
        // While the guide is running, and unless the caller forces it, the method returns at once
        // without even setting m_enShowType.
        if (DataManager.instance.dataAI.m_uiGuideData.GetIsGuide() && !b_ignoreGuide)
        {
            return;
        }

        bool b_enOpen = DataManager.instance.dataAI.m_packageData.GetPackageViewStage(en_type);
        m_enShowType = en_type;
        if (b_enOpen)
        {
            bool b = false;
            if (m_dicSdkOpenId.ContainsKey(en_type))
            {
                // If the SDK reports this id as open, b becomes true and the panel is not opened.
                // Types with no id keep b false, so their panel opens.
                b = SdkMgr.GetMgr().Pay.GetIsOpen(m_dicSdkOpenId[en_type]);
            }
            if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom
                || SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Unicom)
            {
                // For these two pay types the SDK answer is discarded, so an enabled package
                // always opens its panel.
                b = false;
            }
            if (!b)
            {
                UIManager.getInstance().activePanel("PackagePanel", true, false, false, false);
            }
        }
        else
        {
            OnCloseViewDo();
        }
    }

    public void OnCloseViewDo()
    {
        m_enShowType = EnPackageViewType.Nont;
    }

    /***************************************************************************
     * 	功能 	: 读取物品列表
     *  参数	: 
     *  返回	: Dictionary<EnPackageItemType, int>
     ***************************************************************************/
    public Dictionary<EnPackageItemType, int> GetItemList()
    {
        // PackageItem is indexed by the enum's integer value, so the XML entries must follow the
        // enum order. A repeated reward Type makes Dictionary.Add throw.
        PackageConfigPackageItemRewardItem[] rewardItem = m_packageXMLData.PackageItem[(int)m_enShowType].RewardItem;

        int n_count = rewardItem.Length;
        Dictionary<EnPackageItemType, int> dic_items = new Dictionary<EnPackageItemType, int>();
        EnPackageItemType type = EnPackageItemType.Nont;

        for (int i = 0; i < n_count; ++i)
        {
            type = (EnPackageItemType)rewardItem[i].Type;
            dic_items.Add(type, rewardItem[i].Count);
        }
        return dic_items;
    }

    /***************************************************************************
     * 	功能 	: 读取礼包金额
     *  参数	: 
     *  返回	: int
     ***************************************************************************/
    public int GetPackageMoney()
    {
        return m_packageXMLData.PackageItem[(int)m_enShowType].Money;
    }

}
