/*
 * Deserializes the local FixedNeConfig table into the public static config and returns its
 * FixedNeAttr entries. loadFromLocal must run before getAll.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取物件表
/// </summary>
public class FixedNeConfig
{
    /// <summary>
    /// 反序列化的结果
    /// </summary>
    public static Schemas.FixedNeConfig config;

    public static void loadFromLocal()
    {
        XmlDocument postTabel = Config.getLocalXmlDoc("/dat/FixedNeConfig.xml");
        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));
        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.FixedNeConfig));
        config = serializer.Deserialize(memSistem) as Schemas.FixedNeConfig;

    }


    #region 以自定义方式来获取数据

    /// <summary>
    /// 返回当前表的所有数值
    /// </summary>
    /// <returns></returns>
    public static Schemas.FixedNeConfigFixedNeAttr[] getAll()
    {
        // Returns the stored array itself, so every later caller sees changes made to it or its
        // entries.
        return config.FixedNeAttr;
    }

    #endregion

}
