using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取充值配置表
/// </summary>
public class MallConfig
{
    //mobMallConfig 表数据反序列化后的结果
    public static Schemas.MallConfig config;
 
    //指定载入
    public static void loadFromLocal() 
    {
        // Only Telecom and TaldeLia have their own tables. CMGC, Unicom and every other pay type
        // get the Mob table, so the pay type must be settled first.
        if(SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
        {
            LoadPayConfig("/dat/TelMallConfig.xml");
        }
        else if(SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.TaldeLia)
        {
            LoadPayConfig("/dat/TaldeliaMallConfig.xml");
        }
        else
        {
            LoadPayConfig("/dat/MobMallConfig.xml");
        }
    }

    //本地载入后XML反序列化为MallConfig对象
    private static void LoadPayConfig(string path) 
    {
        XmlDocument postTabel = Config.getLocalXmlDoc(path);
        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));
        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.MallConfig));
        // Each load replaces config, so loading again under another pay type switches the table
        // for all getters.
        config = serializer.Deserialize(memSistem) as Schemas.MallConfig;
    }



    #region 以自定义方式来获取数据

    /// <summary>
    /// 获取配置所有星星
    /// </summary>
    /// <returns></returns>
    public static Schemas.MallConfigMallAttrStar[] getStarAll()
    {
        // Requires a MallAttr node in the loaded XML; without it this throws.
        return config.MallAttr.Star;
    }

    /// <summary>
    /// 获取配置所有钻石
    /// </summary>
    /// <returns></returns>
    public static Schemas.MallConfigMallAttrDiamond[] getDiamondAll()
    {
        return config.MallAttr.Diamond;
    }

    /// <summary>
    /// 获取配置所有道具
    /// </summary>
    /// <returns></returns>
    public static Schemas.MallConfigMallAttrItem[] getItemAll()
    {   
            // Returns the table's own array, so edits made by callers persist.
            return config.MallAttr.Item;
    }
    #endregion


}
