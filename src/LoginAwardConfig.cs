/*
 * Deserializes the daily login reward table from local XML into the public static config and
 * returns its LoginAwardAttr entries.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取每日登陆奖励表
/// </summary>
public class LoginAwardConfig
{
    /// <summary>
    /// 反序列化的结果
    /// </summary>
    public static Schemas.LoginAwardConfig config;

    public static void loadFromLocal()
    {
        // Must run before GetAll, which reads config directly and throws while config is still
        // null.
        XmlDocument postTabel = Config.getLocalXmlDoc("/dat/LoginAwardConfig.xml");

        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));

        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.LoginAwardConfig));
        config = serializer.Deserialize(memSistem) as Schemas.LoginAwardConfig;



    }


    #region 以自定义方式来获取数据

    public static Schemas.LoginAwardConfigLoginAwardAttr[] GetAll()
    {
        // Returns the same array instance on each call.
        return config.LoginAwardAttr;
    }




    #endregion




}
