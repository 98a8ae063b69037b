/*
 * Loads the daily-quest table from local XML into a static object and looks up its two lists:
 * daily quests filtered by requirement type, and main tasks by id. loadFromLocal must run before
 * any lookup.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using Schemas;

/// <summary>
/// 读取每日任务表
/// </summary>
public class DayQuestConfig
{
    /// <summary>
    /// 反序列化的结果
    /// </summary>
    private static Schemas.DayQuestConfig config;

    public static void loadFromLocal()
    {
        XmlDocument postTabel = Config.getLocalXmlDoc("/dat/DayQuestConfig.xml");

        System.IO.MemoryStream memSistem = new System.IO.MemoryStream(Config.StringToUTF8ByteArray(Config.ConvertXmlToString(postTabel)));

        XmlSerializer serializer = new XmlSerializer(typeof(Schemas.DayQuestConfig));
        config = serializer.Deserialize(memSistem) as Schemas.DayQuestConfig;



    }


    #region 以自定义方式来获取数据

    /// <summary>
    /// 通过需求类型查找
    /// </summary>
    /// <param name="choice_type">1与休闲任务 2不限 3魔怖模式 4巫师模式 5厄运模式 6传送门</param>
    /// <returns></returns>
    public static Schemas.DayQuestConfigDayQusetAttrDay_quest[] FindByChoiceType(int choice_type)
    {
        // Returns every daily quest whose require.quest_type equals choice_type; for example, 3
        // gives all entries with quest type 3. When nothing matches, the result is an empty array,
        // not null.
        return System.Array.FindAll<Schemas.DayQuestConfigDayQusetAttrDay_quest>(config.DayQusetAttr.day_quest,
            post => post.require.quest_type == choice_type);
    }

    /// <summary>
    /// 获取主线任务所有数据
    /// </summary>
    /// <returns></returns>
    public static Schemas.DayQuestConfigDayQusetAttrMain_task[] GetAll()
    {
        return config.DayQusetAttr.main_task;
    }

    /// <summary>
    /// 通过ID(主线任务id从1000开始)查找
    /// </summary>
    /// <returns></returns>
    public static Schemas.DayQuestConfigDayQusetAttrMain_task FindById(int id)
    {
        // Returns the first main task with the id, or null when there is none.
        return System.Array.Find<Schemas.DayQuestConfigDayQusetAttrMain_task>(config.DayQusetAttr.main_task,
            post => post.id == id);

    }



    #endregion




}
