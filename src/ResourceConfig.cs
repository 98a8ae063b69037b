/*
 * Reads /dat/ResourceConfig.xml into the static config through XmlSerializer, passing the document
 * as a string and then a UTF-8 stream. loadFromLocal must run before findGroupResource, because
 * config is null until then.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取资源分组表
/// </summary>
public class ResourceConfig
{
    /// <summary>
    /// 反序列化结果
    /// </summary>
    public static Schemas.ResourceConfig config;

    /// <summary>
    /// 载入本地表
    /// </summary>
    public static void loadFromLocal()
    {
        XmlDocument postTabel = Config.getLocalXmlDoc("/dat/ResourceConfig.xml");

        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));

        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.ResourceConfig));
        config = serializer.Deserialize(memSistem) as Schemas.ResourceConfig;
    }

    /// <summary>
    /// 按组名查找资源列表，没有该组时返回null
    /// </summary>
    public static resourceVersionFilter findGroupResource(string groupName)
    {
        // Array.Find returns the first group whose name matches, or null.
        return Array.Find<resourceVersionFilter>(config.resourceVersionFilter, item => item.name == groupName);
    }
}
