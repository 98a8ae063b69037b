/*
 * Loads the lucky-draw tables from LuckConfig.xml once, when the singleton is first requested, and
 * draws weighted prizes from them. The constructor sums each library's weights into
 * m_gDenominator. GetOneLuckItem picks a library and walks its items with a running total, and
 * GetTenLuckItem makes ten such draws for a ten-pull.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using Schemas;
using System.Xml;
using System.Collections.Generic;

public class LuckDrawControl
{
    private static LuckDrawControl _instance;
    private LuckConfig m_luckXMLData;
    /// <summary>
    /// Weight totals for libraries 0 and 1, each starting at 1. Only these two indices exist, so
    /// any library type cast to an index in GetOneLuckItem must be 0 or 1.
    /// </summary>
    private int[] m_gDenominator = new int[] { 1, 1 };

    private LuckDrawControl()
    {
        #region 初始化XML数据
        XmlDocument xmlDoc = null;
        xmlDoc = Config.getLocalXmlDoc("/dat/LuckConfig.xml");
        MemoryStream stream = new MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(xmlDoc)));
        XmlSerializer xmldes = new XmlSerializer(typeof(LuckConfig));
        m_luckXMLData = xmldes.Deserialize(stream) as LuckConfig;

        // 这里只用关联两个概率幸运池
        for (int i = 0, length = m_luckXMLData.LuckLibrary[1].LuckItem.Length; i < length; ++i)
        {
            m_gDenominator[1] += m_luckXMLData.LuckLibrary[1].LuckItem[i].LuckWeight;
        }

        for (int i = 0, length = m_luckXMLData.LuckLibrary[0].LuckItem.Length; i < length; ++i)
        {
            m_gDenominator[0] += m_luckXMLData.LuckLibrary[0].LuckItem[i].LuckWeight;
        }
        #endregion
    }

    public static LuckDrawControl GetInstance()
    {
        if (_instance == null)
            _instance = new LuckDrawControl();
        return _instance;
    }

    /// <summary>
    /// 获得10个奖品
    /// </summary>
    /// <returns></returns>
    public List<LuckConfigLuckLibraryLuckItem> GetTenLuckItem()
    {
        List<LuckConfigLuckLibraryLuckItem> list_itemInfo = new List<LuckConfigLuckLibraryLuckItem>();

        for (int i = 0; i < 9; ++i)        //9个普通奖品
        {
            list_itemInfo.Add(GetOneLuckItem(EnLuckLibraryType.Nont));
        }
        // The tenth draw is always taken from the Precious library, while the first nine use the
        // 96/4 split in GetOneLuckItem.
        list_itemInfo.Add(GetOneLuckItem(EnLuckLibraryType.Precious));  //1个稀有奖品

        return list_itemInfo;             
    }

    /// <summary>
    /// 获得一个奖品
    /// </summary>
    /// <param name="en_libraryType"></param>
    /// <returns></returns>
    public LuckConfigLuckLibraryLuckItem GetOneLuckItem(EnLuckLibraryType en_libraryType = EnLuckLibraryType.Nont)
    {
        LuckConfigLuckLibraryLuckItem LuckItem = null;

        if (en_libraryType == EnLuckLibraryType.Nont)  // 普通概率 随机数大于95时进入稀有库
        {
            // rand is 0..99, so 0-95 (96 of 100) go to Normal and 96-99 (4 of 100) go to Precious.
            int rand = Random.Range(0, 100);
            if (rand <= 95)
            {
                en_libraryType = EnLuckLibraryType.Normal;
            }
            else
            {
                en_libraryType = EnLuckLibraryType.Precious;
            }
        }

        int n_libraryIndex = (int)en_libraryType;
        if(m_luckXMLData.LuckLibrary[n_libraryIndex] != null)
        {
            // rand runs from 0 up to the weight sum, because the total started at 1 and the upper
            // bound is exclusive. Example: weights 3 and 5 give a total of 9 and rand 0..8; 0-3
            // picks the first item and 4-8 picks the second.
            int rand = Random.Range(0, m_gDenominator[n_libraryIndex]);
            int n_itemNum = m_luckXMLData.LuckLibrary[n_libraryIndex].LuckItem.Length;
            int number = 0;
            for (int i = 0; i < n_itemNum;++i )
            {
                LuckConfigLuckLibraryLuckItem everyLuckItem = m_luckXMLData.LuckLibrary[n_libraryIndex].LuckItem[i];
                number += everyLuckItem.LuckWeight;
                if (rand <= number)
                {
                    LuckItem = everyLuckItem;
                    break;
                }
            }
        }
        // Stays null if the chosen library entry is null or has no items.
        return LuckItem;
    }
}
