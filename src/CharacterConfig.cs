/*
 * Chooses a character table by the SDK's pay type and deserializes it into a static object. It
 * then serves lookups by character id, and by character id plus ability level. loadFromLocal must
 * run first, because the lookups read the static config directly.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取人物配置表
/// </summary>
public class CharacterConfig
{
    /// <summary>
    /// 反序列化的结果
    /// </summary>
    private static Schemas.CharacterConfig config;

    public static void loadFromLocal()
    {

        XmlDocument postTabel = null;
        

        // TaldeLia gets its own table, and CMGC and Unicom share the Mob table. Telecom gets the
        // Tel table, and any other pay type falls back to the Mob table.
        if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.TaldeLia)
            postTabel = Config.getLocalXmlDoc("/dat/TaldeliaCharacterConfig.xml");

        else if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.CMGC || SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Unicom)
            postTabel = Config.getLocalXmlDoc("/dat/MobCharacterConfig.xml");

        else if (SdkMgr.GetMgr().Pay.GetPayType() == SdkMgr.MbType.Telecom)
            postTabel = Config.getLocalXmlDoc("/dat/TelCharacterConfig.xml");

        //其他类型支付随便数值
        else
        postTabel = Config.getLocalXmlDoc("/dat/MobCharacterConfig.xml");



        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));

        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.CharacterConfig));

        config = serializer.Deserialize(memSistem) as Schemas.CharacterConfig;



    }


    #region 以自定义方式来获取数据

    /// <summary>
    /// 返回当前表的所有数值
    /// </summary>
    /// <returns></returns>
    public static Schemas.CharacterConfigCharacterAttr[] getAll()
    {
        return config.CharacterAttr;
    }

    public static Schemas.CharacterConfigCharacterAttr findAttrById(int id)
    {
        // Returns the first character with the given id, or null when none matches.
        return System.Array.Find<Schemas.CharacterConfigCharacterAttr>(config.CharacterAttr,
            post => post.id == id);
    }

    /// <summary>
    /// 通过人物id跟人物技能等级查找属性
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static Schemas.CharacterConfigCharacterAttrAbility findAttrByAbility(int id, int level)
    {
        // The id must exist, because a null from findAttrById makes the next line throw. For
        // example, id 3 with level 2 returns the ability entry of character 3 whose level is 2, or
        // null if there is none.
        Schemas.CharacterConfigCharacterAttr charactAttr = findAttrById(id);

        return System.Array.Find<Schemas.CharacterConfigCharacterAttrAbility>(charactAttr.ability,
            post => post.level == level);
    }

    #endregion




}
