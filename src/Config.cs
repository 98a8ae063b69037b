/*
 * Holds global settings: version values that CodeUpdate sets by reflection, the update-server URL,
 * the sound switch read from the save data, and helpers that load XML tables from StreamingAssets
 * and turn documents into UTF-8 bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// 全局配置：版本号、更新服务器地址、本地表读取
/// </summary>
public class Config
{
    /// <summary>
    /// 代码更新的版本号（CodeUpdate 反射设置）
    /// </summary>
    public static string ClassLibraryVersion = "0";

    /// <summary>
    /// 是否从AssetBundle读取资源（CodeUpdate 反射设置）
    /// </summary>
    public static bool AssetBundleEnable = false;

    /// <summary>
    /// 当前APK版本
    /// </summary>
    public static float version_value = 1.0f;

    /// <summary>
    /// 更新服务器地址：环境变量 GAME_RES_URL，默认是本机仓库里的更新服务器替身目录
    /// </summary>
    public static string res_url
    {
        get { return Environment.GetEnvironmentVariable("GAME_RES_URL") ?? "file://" + Path.GetFullPath(Application.dataPath + "/../stubs/UpdateServer").Replace('\\', '/'); }
    }

    public static bool GetAssetBundleEnable
    {
        get { return AssetBundleEnable; }
    }

    /// <summary>
    /// 声音是否开启
    /// </summary>
    public static bool sound
    {
        get { return !DataManager.instance.dataAI.isSoundClose; }
    }

    /// <summary>
    /// 读取 StreamingAssets 下的表，path 如 "/dat/ItemConfig.xml"
    /// </summary>
    public static XmlDocument getLocalXmlDoc(string path)
    {
        Debug.Log("getLocalXmlDoc:" + path);
        XmlDocument doc = new XmlDocument();
        // With no resolver, DTDs or entities named in the file are not fetched.
        doc.XmlResolver = null;
        // path is appended as is, so it must start with "/".
        doc.Load(Application.dataPath + "/StreamingAssets" + path);
        return doc;
    }

    public static string ConvertXmlToString(XmlDocument xmlDoc)
    {
        return xmlDoc.OuterXml;
    }

    public static byte[] StringToUTF8ByteArray(string xmlString)
    {
        return new UTF8Encoding().GetBytes(xmlString);
    }
}
