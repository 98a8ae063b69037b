/*
 * Loads the achievement table from a local XML file into a static object and answers lookups on
 * its AchieveAttr entries. loadFromLocal must run before getAll or findAttrById, because both read
 * the static config and fail while it is still null.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取成就表
/// </summary>
public class AchieveConfig
{
    //mobAchieveConfig 表数据反序列化后的结果
    public static Schemas.AchieveConfig config;

    /// <summary>
    /// 本地载入后XML反序列化为AchieveConfig对象
    /// </summary>
    public static void loadFromLocal()
    {
        XmlDocument postTabel = Config.getLocalXmlDoc("/dat/AchieveConfig.xml");

        // Config.ConvertXmlToString and Config.StringToUTF8ByteArray pass the loaded document into
        // a MemoryStream, so that XmlSerializer can read it.
        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));

        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.AchieveConfig));
        config = serializer.Deserialize(memSistem) as Schemas.AchieveConfig;

    }


    #region 以自定义方式来获取数据

    /// <summary>
    /// 获取表内AchieveAttr节点所有项
    /// </summary>
    /// <returns></returns>
    public static Schemas.AchieveConfigAchieveAttr[] getAll()
    {
        return config.AchieveAttr;
    }

    /// <summary>
    /// 查找所有符合id的节点
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static Schemas.AchieveConfigAchieveAttr findAttrById(int id)
    {
        // Returns the first entry whose id matches, or null when none does.
        return System.Array.Find<Schemas.AchieveConfigAchieveAttr>(config.AchieveAttr,
            post => post.id == id);
    }

    #endregion

}
