/*
 * Deserializes the local item table into the public static config and exposes its item array. Call
 * loadFromLocal before getAll.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取道具表
/// </summary>
public class ItemConfig
{

    /// <summary>
    /// 反序列化结果
    /// </summary>
    public static Schemas.ItemConfig config;

    /// <summary>
    /// 载入本地表
    /// </summary>
    public static void loadFromLocal()
    {
        XmlDocument postTabel = Config.getLocalXmlDoc("/dat/ItemConfig.xml");

        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));

        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.ItemConfig));
        config = serializer.Deserialize(memSistem) as Schemas.ItemConfig;

    }


    #region 以自定义方式来获取数据


    public static Schemas.ItemConfigItem[] getAll()
    {
        // Returns the stored array rather than a copy, so callers share the loaded table and can
        // alter it.
        return config.item;
    }

    #endregion




}
