/*
 * Runs one mission level on top of a mission config that is deserialized once into a static field.
 * SetMissionItem picks the level's config row and creates fresh counters, and gameplay then feeds
 * them through SetMissionData or SetMissionCurData. GetNextSectionName hands out the level's scene
 * and obstacle names one section at a time and places an end marker after the last one.
 * OnCalculateResult compares the mission's counter with the pass tiers and opens the clear or fail
 * panel. Awake must load the config before SetMissionItem, and most instance methods dereference
 * the row SetMissionItem stores.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class MissionSceneController : MonoBehaviour
{
    public static int MAX_MISSION_INDEX = 29; //最大关卡数
    /// <summary>
    /// Shared by the static helpers and every instance; it is loaded lazily and never reloaded once
    /// set.
    /// </summary>
    private static Schemas.MissionConfig m_missionConfig;
    /// <summary>
    /// Null until SetMissionItem runs; the view-name getters, section stepping and result
    /// calculation all dereference it.
    /// </summary>
    private Schemas.MissionConfigMissionItem m_missionItem;
    /// <summary>
    /// Built together with m_DicResObstacle by InitAllResDic and keyed by ResName index.
    /// </summary>
    private Dictionary<int, string> m_DicResScene;
    private Dictionary<int, string> m_DicResObstacle;
    /// <summary>
    /// Scene name of the most recently returned section; OnAddEndMissionBox uses it to find the
    /// section that receives the marker.
    /// </summary>
    private string m_strLastMissionViewKey;
    /// <summary>
    /// End marker placed past the last section and destroyed in RemoveMissionScene.
    /// </summary>
    private GameObject m_goEndBox;
    private MissionDataManager m_missionDataManager;

    /// <summary>
    /// Starts at -1 so the first GetNextSectionName call increments it to index 0.
    /// </summary>
    private int m_nShowIndex = -1;

    private void Awake()
    {
        // Loading here lets SetMissionItem index m_missionConfig without its own load call.
        LoadMissionXML();
        SceneControl.Instance.CurSceneName = null;        
    }

    void Start()
    {
        
    }

    #region xml配置
    public static void LoadMissionXML()
    {
        // The null check makes repeated calls from the static helpers cheap after the first load.
        if (m_missionConfig == null)
        {
            XmlDocument doc = Config.getLocalXmlDoc("/dat/MissionConfig.xml");
            // The document is turned into a string and then UTF-8 bytes so XmlSerializer can read
            // it from a MemoryStream.
            string str_xml = Config.ConvertXmlToString(doc);
            byte[] buffer = Config.StringToUTF8ByteArray(str_xml);
            MemoryStream stream = new MemoryStream(buffer);
            XmlSerializer serilizer = new XmlSerializer(typeof(Schemas.MissionConfig));
            m_missionConfig = serilizer.Deserialize(stream) as Schemas.MissionConfig;
        }
    }
        
    /// <summary>
    /// 根据索引，获取角色名
    /// </summary>
    public static string GetRoleResName(int n_index)
    {
        string str_roleName = "player_child_sendie";
        LoadMissionXML();
        // n_index is a zero-based index into MissionInfo, so an out-of-range value throws
        // IndexOutOfRangeException.
        Schemas.MissionConfigMissionItem missionItem = m_missionConfig.MissionInfo[n_index];
        str_roleName = missionItem.RoleName;
        return str_roleName;
    }

    /// <summary>
    /// Builds a level's briefing: explanation text quoting the third tier's target, plus reward
    /// totals summed over every tier, using first-reward amounts when the save data says so.
    /// </summary>
    public static MissionExplainInfo GetMaxRewardInfo(int n_selectIndex)
    {
        LoadMissionXML();

        Schemas.MissionConfigMissionItem missionItem = m_missionConfig.MissionInfo[n_selectIndex];
        MissionExplainInfo missionExpalin = null;
        // The config stores the type as an int, and the switch matches it against the enum cases
        // after this cast.
        EnMissionType en_missionType = (EnMissionType)missionItem.MissionType;
        // Index 2 is the third tier, so the level needs at least three MissionPassInfo entries or
        // this throws. A pass_val of 500 puts 500 into the text.
        float f_target = missionItem.MissionPassInfo[2].pass_val;
        // Element 0 holds the label with the target and unit, and element 1 holds the bare label.
        string[] str_missionExplain = new string[2] { string.Empty, string.Empty };
        switch (en_missionType)
        {
            case EnMissionType.GetStars:
                {
                    str_missionExplain[0] = "收集星星" + f_target + "个";
                    str_missionExplain[1] = "收集星星";
                    break;
                }
            case EnMissionType.JumpObstacle:
                {
                    str_missionExplain[0] = "跳过障碍" + f_target + "个";
                    str_missionExplain[1] = "跳过障碍";
                    break;
                }
            case EnMissionType.RollObstacle:
                {
                    str_missionExplain[0] = "翻滚障碍" + f_target + "个";
                    str_missionExplain[1] = "翻滚障碍";
                    break;
                }
            case EnMissionType.HitNaer:
                {
                    str_missionExplain[0] = "撞飞哪鹅" + f_target + "个";
                    str_missionExplain[1] = "撞飞哪鹅";
                    break;
                }
            case EnMissionType.RunDistance:
                {
                    str_missionExplain[0] = "奔跑距离" + f_target + "米";
                    str_missionExplain[1] = "奔跑距离";
                    break;
                }
            case EnMissionType.RunTime:
                {
                    str_missionExplain[0] = "奔跑时间" + f_target + "秒";
                    str_missionExplain[1] = "奔跑时间";
                    break;
                }
            case EnMissionType.GetTools:
                {
                    str_missionExplain[0] = "触碰道具" + f_target + "个";
                    str_missionExplain[1] = "触碰道具";
                    break;
                }
            case EnMissionType.MagnetGetStars:
                {
                    str_missionExplain[0] = "利用磁铁收集星星" + f_target + "个";
                    str_missionExplain[1] = "利用磁铁收集星星";
                    break;
                }
            case EnMissionType.NoMagnetGetStars:
                {
                    str_missionExplain[0] = "不用磁铁收集星星" + f_target + "个";
                    str_missionExplain[1] = "不用磁铁收集星星";
                    break;
                }
            case EnMissionType.GunDestroy:
                {
                    str_missionExplain[0] = "利用枪摧毁障碍" + f_target + "个";
                    str_missionExplain[1] = "利用枪摧毁障碍";
                    break;
                }
            case EnMissionType.DinosaurHit:
                {
                    str_missionExplain[0] = "恐龙撞飞障碍" + f_target + "个";
                    str_missionExplain[1] = "恐龙撞飞障碍";
                    break;
                }
            case EnMissionType.FlyDistance:
                {
                    str_missionExplain[0] = "飞机飞行距离" + f_target + "米";
                    str_missionExplain[1] = "飞机飞行距离";
                    break;
                }
            case EnMissionType.ShieldDistance:
                {
                    str_missionExplain[0] = "护盾奔跑距离" + f_target + "米";
                    str_missionExplain[1] = "护盾奔跑距离";
                    break;
                }
            case EnMissionType.ShieldImmune:
                {
                    str_missionExplain[0] = "护盾免疫碰撞" + f_target + "次";
                    str_missionExplain[1] = "护盾免疫碰撞";
                    break;
                }
            case EnMissionType.GetDoubleStars:
                {
                    str_missionExplain[0] = "收集双倍星星" + f_target + "个";
                    str_missionExplain[1] = "收集双倍星星";
                    break;
                }
            case EnMissionType.GetMultiple:
                {
                    str_missionExplain[0] = "提升" + f_target + "点得分倍数";
                    str_missionExplain[1] = "提升得分倍数";
                    break;
                }
            case EnMissionType.GetCandy:
                {
                    str_missionExplain[0] = "收集糖果" + f_target + "个";
                    str_missionExplain[1] = "收集糖果";
                    break;
                }
            // Any type not listed above gets the same placeholder in both slots.
            default:
                {
                    str_missionExplain[0] = "no infomation";
                    str_missionExplain[1] = "no infomation";
                    break;
                }
        }

        int n_infoLength = missionItem.MissionPassInfo.Length;
        Dictionary<EnRewardType, int> dic_rewardInfo = new Dictionary<EnRewardType, int>();
        // One flag for the whole level decides whether every tier reads frist_reward_num instead
        // of reward_num.
        bool b_isFristReward = DataManager.instance.dataAI.m_missionData.GetIsFristReward(n_selectIndex);
        for (int indexPass = 0; indexPass < n_infoLength; indexPass++)
        {
            Schemas.MissionConfigMissionItemMissionPassInfoRewardInfo[] rewardInfo = missionItem.MissionPassInfo[indexPass].RewardInfo;
            int n_rewardLength = rewardInfo.Length;
            for (int indexReward = 0; indexReward < n_rewardLength; indexReward++)
            {
                EnRewardType en_type = (EnRewardType)rewardInfo[indexReward].reward_type;
                int n_value = rewardInfo[indexReward].reward_num;
                if (b_isFristReward)
                {
                    n_value = rewardInfo[indexReward].frist_reward_num;
                }
                // Slots of type Nont add nothing to the totals.
                if (en_type != EnRewardType.Nont)
                {
                    // The same reward type across tiers is summed: amounts 10, 20 and 30 of one
                    // type give 60.
                    if (!dic_rewardInfo.ContainsKey(en_type))
                    {
                        dic_rewardInfo.Add(en_type, n_value);
                    }
                    else
                    {
                        dic_rewardInfo[en_type] += n_value;
                    }
                }
            }       
        }

        missionExpalin = new MissionExplainInfo(str_missionExplain, dic_rewardInfo);
        return missionExpalin;
    }

    //进入关卡，保存关卡信息
    public void SetMissionItem(int n_index)
    {
        // Requires m_missionConfig to be loaded. The new MissionDataManager resets every counter
        // to zero for this attempt.
        m_missionItem = m_missionConfig.MissionInfo[n_index];
        EnMissionType enType = (EnMissionType)m_missionItem.MissionType;
        m_missionDataManager = new MissionDataManager(enType);
    }

    public Schemas.MissionConfigMissionItem GetMissionItem()
    {
        return m_missionItem;
    }

    public string GetMissionSceneViewPath()
    {
        // Any SceneViewType other than City, Outlet or Forest yields an empty string here and in
        // the three getters below.
        string str_view = string.Empty;
        EnSceneViewType enType = (EnSceneViewType)m_missionItem.SceneViewType;
        if (enType == EnSceneViewType.City)
        {
            str_view = "city";
        }
        else if (enType == EnSceneViewType.Outlet)
        {
            str_view = "out";
        }
        else if (enType == EnSceneViewType.Forest)
        {
            str_view = "forest";
        }
        return str_view;
    }

    public string GetMissionSceneName()
    {
        string str_view = string.Empty;
        EnSceneViewType enType = (EnSceneViewType)m_missionItem.SceneViewType;
        if (enType == EnSceneViewType.City)
        {
            str_view = "City";
        }
        else if (enType == EnSceneViewType.Outlet)
        {
            str_view = "Out";
        }
        else if (enType == EnSceneViewType.Forest)
        {
            str_view = "Forest";
        }
        return str_view;
    }

    public string GetMissionStartViewName()
    {
        string str_view = string.Empty;
        EnSceneViewType enType = (EnSceneViewType)m_missionItem.SceneViewType;
        if (enType == EnSceneViewType.City)
        {
            str_view = "start_city";
        }
        else if (enType == EnSceneViewType.Outlet)
        {
            str_view = "start_out";
        }
        else if (enType == EnSceneViewType.Forest)
        {
            str_view = "start_forest";
        }
        return str_view;
    }

    public string GetMissionEndViewName()
    {
        string str_view = string.Empty;
        EnSceneViewType enType = (EnSceneViewType)m_missionItem.SceneViewType;
        if (enType == EnSceneViewType.City)
        {
            str_view = "stageend_city";
        }
        else if (enType == EnSceneViewType.Outlet)
        {
            str_view = "stageend_out";
        }
        else if (enType == EnSceneViewType.Forest)
        {
            str_view = "stageend_forest";
        }
        return str_view;
    }
    #endregion

    #region 任务数据
    public void SetMissionData(EnMissionType en_type,float f_add = 1)
    {
        // Calls before SetMissionItem are ignored rather than throwing.
        if (m_missionDataManager != null)
        {
            m_missionDataManager.AddMissionValue(en_type, f_add);
        }
    }

    public void SetMissionCurData(EnMissionType en_type, float f_value)
    {
        if (m_missionDataManager != null)
        {
            // Turns an absolute value into a delta: a current value of 3 and an f_value of 10 adds
            // 7, leaving exactly 10. A lower f_value subtracts.
            float f_curValue = m_missionDataManager.GetMissionValue(en_type);
            SetMissionData(en_type, f_value - f_curValue);
        }
    }

    public Dictionary<int, string> GetMissionViewRes()
    {
        if (m_DicResScene == null)
        {
            // Both maps are filled in one pass, so whichever getter runs first builds the other
            // map too.
            InitAllResDic();            
        }
        return m_DicResScene;
    }

    public Dictionary<int, string> GetMissionObstacleRes()
    {
        if (m_DicResObstacle == null)
        {
            InitAllResDic();
        }
        return m_DicResObstacle;
    }

    private void InitAllResDic()
    {
        m_DicResScene = new Dictionary<int, string>();
        m_DicResObstacle = new Dictionary<int, string>();
        // ResName must be non-null here, so this needs SetMissionItem first.
        int n_resLenth = m_missionItem.ResName.Length;
        for (int indexRes = 0; indexRes < n_resLenth; indexRes++)
        {
            Schemas.MissionConfigMissionItemResName resName = m_missionItem.ResName[indexRes];
            if (resName != null)
            {
                // Only the first occurrence of each name is kept, under its original index: scenes
                // A, B, A give {0:A, 1:B}. Null entries are skipped.
                if (!m_DicResScene.ContainsValue(resName.SceneName))
                {
                    m_DicResScene.Add(indexRes, resName.SceneName);
                }

                if (!m_DicResObstacle.ContainsValue(resName.ObstacleName))
                {
                    m_DicResObstacle.Add(indexRes, resName.ObstacleName);
                }
            }            
        }
    }

    /// <summary>
    /// Each call advances one section and returns {SceneName, ObstacleName}. When the index reaches
    /// ResName.Length, it places the end marker and returns null instead.
    /// </summary>
    public string[] GetNextSectionName()
    {
        m_nShowIndex++;
        if (m_missionItem.ResName.Length <= m_nShowIndex)
        {
            OnAddEndMissionBox();
            return null;
        }
        string[] strNameTemp = new string[2];

        Schemas.MissionConfigMissionItemResName resName = m_missionItem.ResName[m_nShowIndex];
        strNameTemp[0] = resName.SceneName;
        strNameTemp[1] = resName.ObstacleName;

        // Remembered so the end marker can be parented to the last section actually shown.
        m_strLastMissionViewKey = strNameTemp[0];
        return strNameTemp;
    }

    /// <summary>
    /// 放置终点标识符
    /// </summary>
    private void OnAddEndMissionBox()
    {
        if(m_goEndBox != null)
        {
            Debug.LogError("m_goEndBox != null");
        }
        // Finds the section by the last returned scene name, so at least one GetNextSectionName
        // call must have returned a section first.
        SectionInfo<IOptimize> sectionInfo = SceneControl.Instance.GetSectionFromDic(m_strLastMissionViewKey);
        m_goEndBox = SceneControl.Instance.UseResourceHelperLoad("Panel", "EndMissionBox");
        m_goEndBox.transform.parent = sectionInfo.Section.transform;
        m_goEndBox.transform.localPosition = new Vector3(0, 0, 200);
    }

    /// <summary>
    /// First derives NoMagnetGetStars as GetStars minus MagnetGetStars: 50 stars with 20 by magnet
    /// sets it to exactly 30, overwriting any value added to it separately. It then returns the
    /// counter for the mission's own type.
    /// </summary>
    public float GetMissionTypeValue()
    {
        float f_value = 0;
        float f_true = m_missionDataManager.GetMissionValue(EnMissionType.GetStars);
        float f_false = m_missionDataManager.GetMissionValue(EnMissionType.MagnetGetStars);
        SetMissionCurData(EnMissionType.NoMagnetGetStars, (f_true - f_false));

        EnMissionType enType = (EnMissionType)m_missionItem.MissionType;        
        f_value = m_missionDataManager.GetMissionValue(enType);
        return f_value;
    }

    public float GetMissionValueByType(EnMissionType en_type)
    {
        float f_value = 0;
        // Unlike SetMissionData, this has no null check, so SetMissionItem must have run first.
        f_value = m_missionDataManager.GetMissionValue(en_type);
        return f_value;
    }

    public float GetMissionInitSpeed()
    {
        return m_missionItem.InitSpeed;
    }

    //结算
    public void OnCalculateResult()
    {
        // Tiers are checked in config order and the loop stops at the first unmet pass_val, so
        // only the leading run of met tiers counts. With thresholds 10, 20 and 30 and a value of
        // 25, two tiers pass and their rewards are summed.
        bool b_isAchieve = false;
        Dictionary<EnRewardType, int> dic_pass = new Dictionary<EnRewardType, int>();
        int n_passNum = 0;
        EnMissionType enType = (EnMissionType)m_missionItem.MissionType;
        // This call also refreshes the NoMagnetGetStars counter as a side effect.
        float f_value = GetMissionTypeValue();
        int n_infoLength = m_missionItem.MissionPassInfo.Length;
        int n_missionIndex = SceneControl.Instance.GetSelectMissionIndex();
        // The same per-level flag as in GetMaxRewardInfo, here looked up by the currently selected
        // mission index.
        bool b_isFristReward = DataManager.instance.dataAI.m_missionData.GetIsFristReward(n_missionIndex);
        for (int indexPass = 0; indexPass < n_infoLength; indexPass++)
        {
            if (m_missionItem.MissionPassInfo[indexPass].pass_val <= f_value)
            {
                n_passNum++;
                b_isAchieve = true;
                int n_rewardLength = m_missionItem.MissionPassInfo[indexPass].RewardInfo.Length;                
                for (int indexReward = 0; indexReward < n_rewardLength; indexReward++)
                {
                    EnRewardType en_type = (EnRewardType)m_missionItem.MissionPassInfo[indexPass].RewardInfo[indexReward].reward_type;
                    int n_value = m_missionItem.MissionPassInfo[indexPass].RewardInfo[indexReward].reward_num;
                    if (b_isFristReward)
                    {
                        n_value = m_missionItem.MissionPassInfo[indexPass].RewardInfo[indexReward].frist_reward_num;
                    }
                    if (dic_pass.ContainsKey(en_type))
                    {
                        dic_pass[en_type] += n_value;
                    }
                    else
                    {
                        dic_pass.Add(en_type, n_value);
                    }
                }
            }
            else
            {
                break;
            }
        }
        // Passing any single tier counts as a clear. The panel receives the summed rewards and the
        // number of tiers passed.
        if (b_isAchieve)
        {
            UIManager.getInstance().activePanel("MissionClearPanel", true);
            MissionClearPanel gw = UIManager.getInstance().GetUIByName("MissionClearPanel").transform.GetComponent<MissionClearPanel>();
            gw.OnSetUIInfo(dic_pass, n_passNum);
        }
        else
        {
            UIManager.getInstance().activePanel("MissionFailPanel", true);
        }
    }

    public float[] GetPassMissionValue()
    {
        int n_valueLength = m_missionItem.MissionPassInfo.Length;
        float[] f_pass = new float[n_valueLength];

        int n_missionIndex = SceneControl.Instance.GetSelectMissionIndex();
        bool b_isFristReward = DataManager.instance.dataAI.m_missionData.GetIsFristReward(n_missionIndex);

        // One threshold per tier, in config order.
        for (int indexPass = 0; indexPass < n_valueLength; indexPass++)
        {
            f_pass[indexPass] = m_missionItem.MissionPassInfo[indexPass].pass_val;
        }
        return f_pass;
    }

    public int GetCurSectionIndex()
    {
        // Index of the last section returned, or -1 before the first call. After the end marker is
        // placed it equals ResName.Length.
        return m_nShowIndex * 1;
    }
    
    public void RemoveMissionScene()
    {
        // The marker is a separate GameObject parented under a section, so it is destroyed
        // explicitly.
        if(m_goEndBox != null)
        {
            Destroy(m_goEndBox);
            m_goEndBox = null;
        }

        Game.GetInstance().moveSpeedState.setIsUseFixSpeed(false, 0);
        // Destroys only this component, not the GameObject it sits on.
        Destroy(this);
    }
    #endregion
}
