/*
 * Holds one player's saved progress as public fields with new-player defaults, and rebuilds it
 * from a parsed JSON tree in initData. The constructor seeds the per-scene unlock flags from
 * ConfigGenetic's scene config. initData then overwrites scalars, lists, arrays and nested save
 * objects from the dictionary, where nested objects arrive as Dictionary<string, object> and
 * arrays as List<object>. Each value is turned into text with ToString and then parsed as int,
 * bool, long, double, float or DateTime. initData works on an already-built instance, so any key
 * it skips keeps the initializer or constructor value, and some steps rely on values parsed
 * earlier in the same call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every field is public and read or written directly; the initializers below are what a fresh
/// player starts with and what survives any key that initData skips.
/// </summary>
public class DataAI {

    /// <summary>
    /// initData sets this to true before any parsing, so it is true even when that call throws
    /// partway through.
    /// </summary>
    public bool isNull;

	/// <summary>
	/// Loaded from the "data_version" key as a plain int; initData does not compare it with
	/// anything.
	/// </summary>
	public int data_version;

    public bool isSoundClose;
    /// <summary>
    /// These three dates stay at DateTime.MinValue until initData parses them; dayQuestTime must
    /// equal today's date at midnight for the saved daily counters to be kept.
    /// </summary>
    public DateTime scoreTime;
    public DateTime starTime;
    public DateTime dayQuestTime;

	public int uid;
	/// <summary>
	/// Starts true for a new player and changes only when the save holds an "isFirst" value.
	/// </summary>
	public bool isFirst=true;
	/// <summary>
	/// Default name kept when the save has no "name" value.
	/// </summary>
	public string name="玩家_";
	public int m_headName;
	public int star;
	public int diamond;
	public int NE;
	public int NE_DB=1;
	public int topScore;
    public int score;
    public int all_Score;
	/// <summary>
	/// Both ranks start at 999 and are replaced from "scoreRank" and "starRank" when the save has
	/// them.
	/// </summary>
	public int scoreRank = 999;
	public int starRank = 999;
	/// <summary>
	/// The caps default to 999999999, but initData also loads them from the save, so a saved cap
	/// overrides the default.
	/// </summary>
	public int NE_max = 999999999;
	public int NE_DB_max=99;
	public int score_max = 999999999;
	public int star_max = 999999999;
	public int diamond_max = 999999999;
	/// <summary>
	/// Pet id 1 and, further down, scene id 2 are the starting selections for a new player.
	/// </summary>
	public int pet_id=1;
	public int character_id;
	public bool isFirstPay;
	public int resurrectionNum;
	public int all_Slide;
	public int all_runNum;
	public int all_CasualNae;
	public int beatAnJieNum;
	public int crossObscleNum;
	public int jumpObscleNum;
	public int litGameNum;
	public int highwayNum;
	public int taskFinishedNum;
	public int taskRecievedNum;
	public int achieveFinishedNum;
	public int achieveRecievedNum;
	public int SceneID=2;
    public bool isLerpTime;
    public long LerpNum;

    /// <summary>
    /// Fixed at six slots. initData writes saved entries from index 0 in place, slots past the
    /// saved count keep their values, and a saved list longer than six throws
    /// IndexOutOfRangeException, which ends the load.
    /// </summary>
    public int[] ItemGetNum = new int[6];
    public List<ScoreRankInfo> ScoreRankList = new List<ScoreRankInfo>();
    public List<StarRankInfo> StarRankList = new List<StarRankInfo>();
    public List<CharacterXmlConfigData> characterList = new List<CharacterXmlConfigData>();
    public List<PetXmlConfigData> petList = new List<PetXmlConfigData>();
    public List<DayQuestXmlConfigData> dayQuestList = new List<DayQuestXmlConfigData>();
    public List<MainTaskXmlConfigData> mainTaskList = new List<MainTaskXmlConfigData>();
    public List<LoginXmlConfigData> loginAwardList = new List<LoginXmlConfigData>();


    public List<List<ItemAI>> itemAIList = new List<List<ItemAI>>();
    /// <summary>
    /// Four-slot arrays filled by position from "toolAutoList" and "usedAutoList" under the same
    /// rule as ItemGetNum: a shorter save leaves trailing slots untouched and a longer one throws.
    /// </summary>
    public int[] toolAutoList = new int[4];
    public int[] usedAutoList = new int[4];
    public List<AchieveXmlConfigData> achieveList = new List<AchieveXmlConfigData>();

    /// <summary>
    /// Nested save objects are created here so initData can clear or assign their members in place;
    /// each one is touched only when its key in the save is non-null.
    /// </summary>
    public NoviceData m_noviceData = new NoviceData();
    public MissionSaveData m_missionData = new MissionSaveData();
    public UIGuideSaveData m_uiGuideData = new UIGuideSaveData();
    public HeartSaveData m_heartData = new HeartSaveData();
    public PackageSaveData m_packageData = new PackageSaveData();
    public MainTaskData m_mainTaskData = new MainTaskData();
    public DayQuestData m_dayQuestData = new DayQuestData();
    public AchievementData m_achievementData = new AchievementData();


    public bool m_bIsBoughtStars;
    public bool m_bIsBoughtDiamonds;
    public bool m_bIsInfiniteRevive;
    public bool m_bIsInfiniteResource;

    /// <summary>
    /// New-player defaults: three each of the double, adsorb and shield props, none of fly, and the
    /// once-box and prop-guide flags set.
    /// </summary>
    public bool m_bOpenOnceBox=true;
    public int m_nCartCount;
    public int m_nPropDoubleCount=3;
    public int m_nPropAdsorbCount=3;
    public int m_nPropShieldCount=3;
    public int m_nPropFlyCount;
    public int m_nFreeRelive;
    public bool m_bIsGetGift;
    public bool m_bIsPropGuide=true;
    /// <summary>
    /// Builds unLock with one flag per scene from ConfigGenetic, copying each scene's UnLock value
    /// in order. For example, a config with 5 scenes gives a 5-element array whose index i mirrors
    /// scene i.
    /// </summary>
    public DataAI()
    {
        // unLock has no initializer, so on a new instance this branch runs and fills the array
        // before initData can replace it.
        if (unLock == null)
        {
            // The scene count is read once, then each scene by index, so the array lines up with
            // the config's scene order.
            int nSceneCount = ConfigGenetic.GetInstance().GetSceneLength();
            unLock = new bool[nSceneCount];

            for (int i = 0; i < nSceneCount; i++)
            {
                bool b = ConfigGenetic.GetInstance().GetScene(i).UnLock;
                unLock[i] = b;
            }
        }
    }
    /// <summary>
    /// Per-scene unlock flags indexed like ConfigGenetic's scenes. initData may swap in the saved
    /// array, whose length is the saved count rather than the config's scene count.
    /// </summary>
    public bool[] unLock;


    /// <summary>
    /// Copies a parsed save into this object. Most keys are read with the dictionary indexer, which
    /// throws KeyNotFoundException when a key is absent; ItemGetNum, toolAutoList, usedAutoList and
    /// unLock are checked with ContainsKey and skipped when missing. A key present with a null
    /// value is skipped and the field keeps its current value. Any exception goes to the catch at
    /// the end, where it is logged and not rethrown, so fields parsed before the failing step hold
    /// new values and all later ones keep their old values.
    /// </summary>
    public void initData(Dictionary<string, object> jsonData)
    {
        try
        {
            // Set before any parsing so the flag holds even if a later step throws.
            isNull = true;

            /////人物
            if (jsonData["characterList"] != null)
            {
                // Each list is cleared before refilling so a reload replaces entries rather than
                // appending them; when the key is null the old list is left as it was.
                characterList.Clear();
                // as yields null when the value is not a List<object>, and the foreach would then
                // throw, ending the load with this list already cleared.
                List<object> dd = jsonData["characterList"] as List<object>;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;
                    CharacterXmlConfigData item = new CharacterXmlConfigData();
                    // id and level go through ToString and int.Parse, so the saved value may be a
                    // number or numeric text such as "3".
                    item.id = int.Parse(dd1["id"].ToString());
                    item.level = int.Parse(dd1["level"].ToString());
                    // isLock is unboxed with a direct bool cast, so the save must hold a real
                    // boolean here. Text such as "true" throws InvalidCastException, unlike the
                    // bool.Parse used for most other flags.
                    item.isLock = (bool)dd1["isLock"];
                    characterList.Add(item);
                }
            }
            ///宠物
            if (jsonData["petList"] != null)
            {
                petList.Clear();
                List<object> dd = jsonData["petList"] as List<object>;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;
                    PetXmlConfigData item = new PetXmlConfigData();
                    item.id = int.Parse(dd1["id"].ToString());
                    item.level = int.Parse(dd1["level"].ToString());
                    item.isLock = (bool)dd1["isLock"];
                    petList.Add(item);
                }
            }
            ////排行榜
            if(jsonData["ScoreRankList"]!=null)
            {
                ScoreRankList.Clear();
                List<object> dd = jsonData["ScoreRankList"] as List<object>;
                // These locals only feed the ScoreRankInfo constructor with zero and empty
                // placeholders, and every field is then overwritten from the entry. They shadow
                // the uid and score fields of the same names, so those fields are not touched
                // here.
                int uid = 0;
                int rank = 0;
                int score = 0;
                string uname = string.Empty;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;
                    ScoreRankInfo item = new ScoreRankInfo(uid,rank,uname,score);
                    item.uid = int.Parse(dd1["uid"].ToString());
                    item.rank = int.Parse(dd1["rank"].ToString());
                    item.uname = dd1["uname"].ToString();
                    item.score = int.Parse(dd1["score"].ToString());
                    ScoreRankList.Add(item);
                }
            }
            if(jsonData["StarRankList"]!=null)
            {
                StarRankList.Clear();
                List<object> dd = jsonData["StarRankList"] as List<object>;
                // Same pattern as the score list, with star in place of score; the locals shadow
                // the uid and star fields.
                int uid = 0;
                int rank = 0;
                int star = 0;
                string uname = string.Empty;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;
                    StarRankInfo item = new StarRankInfo(uid,rank,uname,star);
                    item.uid = int.Parse(dd1["uid"].ToString());
                    item.rank = int.Parse(dd1["rank"].ToString());
                    item.uname = dd1["uname"].ToString();
                    item.star = int.Parse(dd1["star"].ToString());
                    StarRankList.Add(item);
                }
            }

            // Checked with ContainsKey, so a save without this key loads without throwing. The
            // loop count comes from the save, not from the array size.
            if(jsonData.ContainsKey("ItemGetNum"))
            {
                List<object> ItemGetlist = jsonData["ItemGetNum"] as List<object>;
                for(int i=0;i<ItemGetlist.Count;i++)
                {
                    ItemGetNum[i] = int.Parse(ItemGetlist[i].ToString());
                }
            }

            if (jsonData.ContainsKey("toolAutoList"))
            {
                List<object> toolAutolist = jsonData["toolAutoList"] as List<object>;
                for(int i=0;i<toolAutolist.Count;i++)
                {
                    toolAutoList[i] = int.Parse(toolAutolist[i].ToString());
                }
            }
            if (jsonData.ContainsKey("usedAutoList"))
            {
                List<object> usedAutolist = jsonData["usedAutoList"] as List<object>;
                for(int i=0;i<usedAutolist.Count;i++)
                {
                    usedAutoList[i] = int.Parse(usedAutolist[i].ToString());
                }
            }
            // unLock is replaced, not patched. The new array's length is the saved list's count,
            // so with 5 scenes in config and 3 saved flags the result has 3 elements.
            if (jsonData.ContainsKey("unLock"))
            {
                List<object> tmplist = jsonData["unLock"] as List<object>;
                unLock = new bool[tmplist.Count];
                for (int i = 0; i < tmplist.Count; i++)
                {
                    unLock[i] = bool.Parse(tmplist[i].ToString());
                }
            }
            /////任务

            if (jsonData["dayQuestList"] != null)
            {
                // Each entry needs id, type_id and state. A missing key in any entry throws and
                // stops the load with this list only partly refilled.
                dayQuestList.Clear();
                List<object> dd = jsonData["dayQuestList"] as List<object>;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;

                    DayQuestXmlConfigData item = new DayQuestXmlConfigData();
                    item.id = int.Parse(dd1["id"].ToString());
                    item.type_id = int.Parse(dd1["type_id"].ToString());
                    item.state = int.Parse(dd1["state"].ToString());

                    dayQuestList.Add(item);
                }
            }

            if (jsonData["mainTaskList"] != null)
            {
                mainTaskList.Clear();
                List<object> dd = jsonData["mainTaskList"] as List<object>;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;

                    MainTaskXmlConfigData item = new MainTaskXmlConfigData();
                    item.id = int.Parse(dd1["id"].ToString());
                    item.complete = int.Parse(dd1["complete"].ToString());
                    // isStart goes through bool.Parse on ToString, which accepts a boxed bool as
                    // well as the text "True" or "true".
                    item.isStart = bool.Parse(dd1["isStart"].ToString());
                    item.finishNum = int.Parse(dd1["finishNum"].ToString());
                    mainTaskList.Add(item);
                }
            }

            if (jsonData["loginAwardList"] != null)
            {
                loginAwardList.Clear();
                List<object> dd = jsonData["loginAwardList"] as List<object>;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;
                    LoginXmlConfigData item = new LoginXmlConfigData();
                    // Only these two flags are set on each entry, so any other LoginXmlConfigData
                    // members keep their defaults; entries keep the saved order.
                    item.islogined = bool.Parse(dd1["islogined"].ToString());
                    item.received = bool.Parse(dd1["received"].ToString());

                    loginAwardList.Add(item);
                }
            }

            if (jsonData["achieveList"] != null)
            {
                achieveList.Clear();
                List<object> dd = jsonData["achieveList"] as List<object>;
                foreach (object d in dd)
                {
                    Dictionary<string, object> dd1 = d as Dictionary<string, object>;

                    AchieveXmlConfigData item = new AchieveXmlConfigData();
                    item.id = int.Parse(dd1["id"].ToString());
                    item.state = int.Parse(dd1["state"].ToString());
                    // Read under the exact key "finishScoll"; the saving side must use the same
                    // spelling, or achieve entries fail to load.
                    item.finishScoll = int.Parse(dd1["finishScoll"].ToString());
                    achieveList.Add(item);
                }
            }

			// From here on each scalar is loaded only when its key holds a non-null value, and
			// otherwise keeps its default.
			if(jsonData["data_version"]!=null)
            {
				data_version=int.Parse(jsonData["data_version"].ToString());
            }
			if(jsonData["isFirst"]!=null)
			{
				isFirst = bool.Parse(jsonData["isFirst"].ToString());
            }
            if(jsonData["isFirstPay"]!=null)
            {
                isFirstPay=bool.Parse(jsonData["isFirstPay"].ToString());
            }
            if(jsonData["isSoundClose"]!=null)
            {
                isSoundClose=bool.Parse(jsonData["isSoundClose"].ToString());
            }
			if(jsonData["uid"]!=null)
			{
				// This assigns the uid field; the rank-list locals of the same name exist only
				// inside their own blocks.
				uid=int.Parse(jsonData["uid"].ToString());
            }
			if(jsonData["name"]!=null)
            {
                name = jsonData["name"].ToString();
            }
			if(jsonData["m_headName"]!=null)
            {
                m_headName = int.Parse(jsonData["m_headName"].ToString());
            }
			if(jsonData["star"]!=null)
            {
                star = int.Parse(jsonData["star"].ToString());
            }
			if(jsonData["diamond"]!=null)
            {
                diamond = int.Parse(jsonData["diamond"].ToString());
            }
			if(jsonData["topScore"]!=null)
            {
                topScore = int.Parse(jsonData["topScore"].ToString());
            }
			if(jsonData["all_Score"]!=null)
            {
				all_Score = int.Parse(jsonData["all_Score"].ToString());
            }
			if(jsonData["score"]!=null)
            {
                score = int.Parse(jsonData["score"].ToString());
            }
			if(jsonData["NE"]!=null)
            {
                NE = int.Parse(jsonData["NE"].ToString());
            }
			if(jsonData["NE_DB"]!=null)
            {
                NE_DB = int.Parse(jsonData["NE_DB"].ToString());
            }
			if(jsonData["NE_max"]!=null)
            {
                NE_max = int.Parse(jsonData["NE_max"].ToString());
            }
			if(jsonData["NE_DB_max"]!=null)
            {
                NE_DB_max = int.Parse(jsonData["NE_DB_max"].ToString());
            }
			if(jsonData["score_max"]!=null)
            {
                score_max = int.Parse(jsonData["score_max"].ToString());
            }
			if(jsonData["star_max"]!=null)
            {
                star_max = int.Parse(jsonData["star_max"].ToString());
            }
			if(jsonData["diamond_max"]!=null)
            {
                diamond_max = int.Parse(jsonData["diamond_max"].ToString());
            }
			if(jsonData["pet_id"]!=null)
            {
                pet_id = int.Parse(jsonData["pet_id"].ToString());
            }
			if(jsonData["character_id"]!=null)
            {
                character_id = int.Parse(jsonData["character_id"].ToString());
            }
            if(jsonData["resurrectionNum"]!=null)
            {
                resurrectionNum = int.Parse(jsonData["resurrectionNum"].ToString());
            }
			if(jsonData["all_Slide"]!=null)
            {
                all_Slide = int.Parse(jsonData["all_Slide"].ToString());
            }
			if(jsonData["all_CasualNae"]!=null)
            {
                all_CasualNae = int.Parse(jsonData["all_CasualNae"].ToString());
            }
			if(jsonData["all_runNum"]!=null)
            {
                all_runNum = int.Parse(jsonData["all_runNum"].ToString());
            }
			if(jsonData["score_max"]!=null)
            {
                score_max = int.Parse(jsonData["score_max"].ToString());
            }
			if(jsonData["star_max"]!=null)
            {
                star_max = int.Parse(jsonData["star_max"].ToString());
            }
			if(jsonData["litGameNum"]!=null)
            {
                litGameNum = int.Parse(jsonData["litGameNum"].ToString());
            }
			if(jsonData["highwayNum"]!=null)
            {
                highwayNum = int.Parse(jsonData["highwayNum"].ToString());
            }
			if(jsonData["taskFinishedNum"]!=null)
            {
                taskFinishedNum = int.Parse(jsonData["taskFinishedNum"].ToString());
            }
			if(jsonData["taskRecievedNum"]!=null)
            {
                taskRecievedNum = int.Parse(jsonData["taskRecievedNum"].ToString());
            }
			if(jsonData["achieveFinishedNum"]!=null)
            {
                achieveFinishedNum = int.Parse(jsonData["achieveFinishedNum"].ToString());
            }
			if(jsonData["achieveRecievedNum"]!=null)
            {
                achieveRecievedNum = int.Parse(jsonData["achieveRecievedNum"].ToString());
            }
			if(jsonData["scoreRank"]!=null)
            {
                scoreRank = int.Parse(jsonData["scoreRank"].ToString());
            }
			if(jsonData["starRank"]!=null)
            {
                starRank = int.Parse(jsonData["starRank"].ToString());
            }
			if(jsonData["beatAnJieNum"]!=null)
            {
                beatAnJieNum = int.Parse(jsonData["beatAnJieNum"].ToString());
            }
			if(jsonData["crossObscleNum"]!=null)
            {
                crossObscleNum = int.Parse(jsonData["crossObscleNum"].ToString());
            }
			if(jsonData["jumpObscleNum"]!=null)
            {
                jumpObscleNum = int.Parse(jsonData["jumpObscleNum"].ToString());
            }
            // DateTime.Parse uses the current culture, so the saved text must be in a format that
            // culture accepts. dayQuestTime must be parsed before the m_dayQuestData step, which
            // compares against it.
            if(jsonData["scoreTime"]!=null)
            {
                scoreTime=DateTime.Parse(jsonData["scoreTime"].ToString());
            }
            if(jsonData["starTime"]!=null)
            {
                starTime=DateTime.Parse(jsonData["starTime"].ToString());
            }
            if(jsonData["dayQuestTime"]!=null)
            {
                dayQuestTime=DateTime.Parse(jsonData["dayQuestTime"].ToString());
            }
			if(jsonData["SceneID"]!=null)
            {
                SceneID = int.Parse(jsonData["SceneID"].ToString());
            }
            if(jsonData["isLerpTime"]!=null)
            {
                isLerpTime=bool.Parse(jsonData["isLerpTime"].ToString());
                
            }
            if(jsonData["LerpNum"]!=null)
            {
                LerpNum=int.Parse(jsonData["LerpNum"].ToString());
            }

                // Once m_noviceData is present, all three lists and m_bFristRun must be inside it.
                // The three lists are looked up before anything is cleared, so a missing inner key
                // throws while the old novice state is still intact.
                if (jsonData["m_noviceData"]!=null)
                {
                    Dictionary<string,object> m_noviceDatalist=(Dictionary<string,object>)jsonData["m_noviceData"];
                    List<object> m_BossNovicelist = (List<object>)m_noviceDatalist["m_listBossNovice"];
                    List<object> m_ToolsNovicelist = (List<object>)m_noviceDatalist["m_listToolsNovice"];
                    List<object> m_SmallGameNovicelist = (List<object>)m_noviceDatalist["m_listSmallGameNovice"];
                    m_noviceData.m_listBossNovice.Clear();
                    m_noviceData.m_listToolsNovice.Clear();
                    m_noviceData.m_listSmallGameNovice.Clear();
                    foreach(object m_list in m_BossNovicelist)
                    {
                        // Flags are appended in saved order, so each index keeps the position it
                        // had when saved.
                        m_noviceData.m_listBossNovice.Add(bool.Parse(m_list.ToString()));
                    }
                    foreach (object m_list in m_ToolsNovicelist)
                    {
                        m_noviceData.m_listToolsNovice.Add(bool.Parse(m_list.ToString()));
                    }
                    foreach (object m_list in m_SmallGameNovicelist)
                    {
                        m_noviceData.m_listSmallGameNovice.Add(bool.Parse(m_list.ToString()));
                    }
                    m_noviceData.m_bFristRun=bool.Parse(m_noviceDatalist["m_bFristRun"].ToString());
                }
                if(jsonData["m_missionData"]!=null)
                {
                    Dictionary<string,object> m_missionDatalist=(Dictionary<string,object>)jsonData["m_missionData"];
                    // Both dictionaries are stored as lists of objects holding "Key" and "Value"
                    // entries and are rebuilt here pair by pair.
                    List<object> m_dicStarsInfolist=(List<object>)m_missionDatalist["m_dicStarsInfo"];
                    List<object> m_dicFristRewardlist=(List<object>)m_missionDatalist["m_dicFristReward"];
                    m_missionData.m_dicStarsInfo.Clear();
                    m_missionData.m_dicFristReward.Clear();
                    foreach(object m_list in m_dicStarsInfolist)
                    {
						Dictionary<string,object> m_dicsInfoKsV=(Dictionary<string,object>)m_list;
						// Dictionary.Add throws on a repeated key, so a save that lists the same
						// Key twice stops the load at that entry. For example, entries {Key 3,
						// Value 2} and {Key 3, Value 1} fail on the second.
						m_missionData.m_dicStarsInfo.Add(int.Parse(m_dicsInfoKsV["Key"].ToString()),int.Parse(m_dicsInfoKsV["Value"].ToString()));
                    }
                    foreach(object m_list in m_dicFristRewardlist)
                    {
						Dictionary<string,object> m_dicFirstRKsV=(Dictionary<string,object>)m_list;
						m_missionData.m_dicFristReward.Add(int.Parse(m_dicFirstRKsV["Key"].ToString()),bool.Parse(m_dicFirstRKsV["Value"].ToString()));
                    }
                }

                if(jsonData["m_heartData"]!=null)
                {
                    Dictionary<string,object> m_heartDatalist=(Dictionary<string,object>)jsonData["m_heartData"];
                    // Both the count and the last-tick value are assigned before the two calls
                    // below, so those calls run on an object that already holds the loaded values.
                    m_heartData.m_nHeartCount=int.Parse(m_heartDatalist["m_nHeartCount"].ToString());
                    m_heartData.m_dbLastTicks=double.Parse(m_heartDatalist["m_dbLastTicks"].ToString());
                    m_heartData.OnCalcAddHeartCount();
                    m_heartData.OnUpdateLeftSeconds();
                }
                if(jsonData["m_packageData"]!=null)
                {
                    // Once m_packageData is non-null, all ten members must be present.
                    // UpdateLeftNoviceTime runs only after m_lgLastSeconds is loaded.
                    Dictionary<string,object> m_packageDatalist=(Dictionary<string,object>)jsonData["m_packageData"];
                    m_packageData.m_bIsAnjila=bool.Parse(m_packageDatalist["m_bIsAnjila"].ToString());
                    m_packageData.m_bIsCaptain=bool.Parse(m_packageDatalist["m_bIsCaptain"].ToString());
                    m_packageData.m_bIsFristPay=bool.Parse(m_packageDatalist["m_bIsFristPay"].ToString());
                    m_packageData.m_bIsGoodPaly=bool.Parse(m_packageDatalist["m_bIsGoodPaly"].ToString());
                    m_packageData.m_bIsNovice=bool.Parse(m_packageDatalist["m_bIsNovice"].ToString());
                    m_packageData.m_bIsChildAll=bool.Parse(m_packageDatalist["m_bIsChildAll"].ToString());
                    m_packageData.m_bIsNaerAll=bool.Parse(m_packageDatalist["m_bIsNaerAll"].ToString());
                    m_packageData.m_bIsResource=bool.Parse(m_packageDatalist["m_bIsResource"].ToString());
                    m_packageData.m_bIsRevive=bool.Parse(m_packageDatalist["m_bIsRevive"].ToString());
                    m_packageData.m_lgLastSeconds=long.Parse(m_packageDatalist["m_lgLastSeconds"].ToString());
                    m_packageData.UpdateLeftNoviceTime();
                }
            // Relive and prop counts replace their new-player defaults only when the save carries
            // them.
            if(jsonData["m_nFreeRelive"]!=null)
            {
                m_nFreeRelive=int.Parse(jsonData["m_nFreeRelive"].ToString());
            }
            if(jsonData["m_nPropDoubleCount"]!=null)
            {
                m_nPropDoubleCount=int.Parse(jsonData["m_nPropDoubleCount"].ToString());
            }
            if(jsonData["m_nPropAdsorbCount"]!=null)
            {
                m_nPropAdsorbCount=int.Parse(jsonData["m_nPropAdsorbCount"].ToString());
            }
            if(jsonData["m_nPropShieldCount"]!=null)
            {
                m_nPropShieldCount=int.Parse(jsonData["m_nPropShieldCount"].ToString());
            }
            if(jsonData["m_nPropFlyCount"]!=null)
            {
                m_nPropFlyCount=int.Parse(jsonData["m_nPropFlyCount"].ToString());
            }
            if(jsonData["m_bIsPropGuide"]!=null)
            {
                m_bIsPropGuide=bool.Parse(jsonData["m_bIsPropGuide"].ToString());
            }
            if(jsonData["m_nCartCount"]!=null)
            {
                m_nCartCount=int.Parse(jsonData["m_nCartCount"].ToString());
            }
            if(jsonData["m_bIsGetGift"]!=null)
            {
                m_bIsGetGift=bool.Parse(jsonData["m_bIsGetGift"].ToString());
            }
            if(jsonData["m_bOpenOnceBox"]!=null)
            {
                m_bOpenOnceBox=bool.Parse(jsonData["m_bOpenOnceBox"].ToString());
            }
                if(jsonData["m_uiGuideData"]!=null)
                {
                    Dictionary<string,object> m_uiGuideDatalist=(Dictionary<string,object>)jsonData["m_uiGuideData"];
                    // The step index and the guide flag are both required inside m_uiGuideData.
                    m_uiGuideData.m_nStepIndex=int.Parse(m_uiGuideDatalist["m_nStepIndex"].ToString());
                    m_uiGuideData.m_bIsGuide=bool.Parse(m_uiGuideDatalist["m_bIsGuide"].ToString());

                }
                if(jsonData["m_mainTaskData"]!=null)
                {
                    Dictionary<string,object> m_mainTaskDatalist=(Dictionary<string,object>)jsonData["m_mainTaskData"];
                    // All seven counters must be present and are parsed as ints, so a fractional
                    // saved value such as "12.5" throws FormatException.
                    m_mainTaskData.buyDiamondNum=int.Parse(m_mainTaskDatalist["buyDiamondNum"].ToString());
                    m_mainTaskData.buyStarNum=int.Parse(m_mainTaskDatalist["buyStarNum"].ToString());
                    m_mainTaskData.buyThreeLoveBug=int.Parse(m_mainTaskDatalist["buyThreeLoveBug"].ToString());
                    m_mainTaskData.runDist=int.Parse(m_mainTaskDatalist["runDist"].ToString());
                    m_mainTaskData.runNum=int.Parse(m_mainTaskDatalist["runNum"].ToString());
                    m_mainTaskData.taskAddScore=int.Parse(m_mainTaskDatalist["taskAddScore"].ToString());
                    m_mainTaskData.winBossNum=int.Parse(m_mainTaskDatalist["winBossNum"].ToString());
                }
                if(jsonData["m_dayQuestData"]!=null)
                {
                    Dictionary<string,object> m_dayQuestDatalist=(Dictionary<string,object>)jsonData["m_dayQuestData"];
                    // Compares the loaded dayQuestTime with today's date at midnight. Saved
                    // counters are kept only when they were saved under today's date, and
                    // otherwise every counter is zeroed. For example, a dayQuestTime of 00:00
                    // today keeps them, while any other day, or any time other than midnight,
                    // resets them. dayQuestTime itself is not changed here.
                    if(dayQuestTime==DateTime.Now.Date)
                    {
                        m_dayQuestData.cityDist=int.Parse(m_dayQuestDatalist["cityDist"].ToString());
                        m_dayQuestData.outDist=int.Parse(m_dayQuestDatalist["outDist"].ToString());
                        m_dayQuestData.forestDist=int.Parse(m_dayQuestDatalist["forestDist"].ToString());
                        m_dayQuestData.litGameNum=int.Parse(m_dayQuestDatalist["litGameNum"].ToString());
                        m_dayQuestData.hitNeNum=int.Parse(m_dayQuestDatalist["hitNeNum"].ToString());
                        m_dayQuestData.allStarNum=int.Parse(m_dayQuestDatalist["allStarNum"].ToString());
                        m_dayQuestData.absorbStarNum=int.Parse(m_dayQuestDatalist["absorbStarNum"].ToString());
                        m_dayQuestData.attackObstacleNum=int.Parse(m_dayQuestDatalist["attackObstacleNum"].ToString());
                        m_dayQuestData.dinosaurObstacleNum=int.Parse(m_dayQuestDatalist["dinosaurObstacleNum"].ToString());
                        m_dayQuestData.flyDistNum=int.Parse(m_dayQuestDatalist["flyDistNum"].ToString());
                        // shieldDistNum is the one float counter, parsed with float.Parse under
                        // the current culture.
                        m_dayQuestData.shieldDistNum=float.Parse(m_dayQuestDatalist["shieldDistNum"].ToString());
                        m_dayQuestData.shieldHurtNum=int.Parse(m_dayQuestDatalist["shieldHurtNum"].ToString());
                        m_dayQuestData.doubleStarNum=int.Parse(m_dayQuestDatalist["doubleStarNum"].ToString());
                    }
                    else
                    {
                        // In this reset branch the saved values are never read, so missing inner
                        // keys do not throw on a new day.
                        m_dayQuestData.cityDist=0;
                        m_dayQuestData.outDist=0;
                        m_dayQuestData.forestDist=0;
                        m_dayQuestData.litGameNum=0;
                        m_dayQuestData.hitNeNum=0;
                        m_dayQuestData.allStarNum=0;
                        m_dayQuestData.absorbStarNum=0;
                        m_dayQuestData.attackObstacleNum=0;
                        m_dayQuestData.dinosaurObstacleNum=0;
                        m_dayQuestData.flyDistNum=0;
                        m_dayQuestData.shieldDistNum=0;
                        m_dayQuestData.shieldHurtNum=0;
                        m_dayQuestData.doubleStarNum=0;
                    }
                }
                if(jsonData["m_achievementData"]!=null)
                {
                    // All four achievement totals are required once the object is present.
                    Dictionary<string,object> m_achievementDatalist=(Dictionary<string,object>)jsonData["m_achievementData"];
                    m_achievementData.achieveCityDist=int.Parse(m_achievementDatalist["achieveCityDist"].ToString());
                    m_achievementData.achieveForestDist=int.Parse(m_achievementDatalist["achieveForestDist"].ToString());
                    m_achievementData.achieveOutDist=int.Parse(m_achievementDatalist["achieveOutDist"].ToString());
                    m_achievementData.finishDayQuestNum=int.Parse(m_achievementDatalist["finishDayQuestNum"].ToString());
                }


            // The four purchase flags are loaded last, so a failure anywhere earlier in the method
            // leaves them at their previous values.
            if(jsonData["m_bIsBoughtStars"]!=null)
            {
                m_bIsBoughtStars=bool.Parse(jsonData["m_bIsBoughtStars"].ToString());
            }
            if(jsonData["m_bIsBoughtDiamonds"]!=null)
            {
                m_bIsBoughtDiamonds=bool.Parse(jsonData["m_bIsBoughtDiamonds"].ToString());
            }
            if(jsonData["m_bIsInfiniteRevive"]!=null)
            {
                m_bIsInfiniteRevive=bool.Parse(jsonData["m_bIsInfiniteRevive"].ToString());
            }
            if(jsonData["m_bIsInfiniteResource"]!=null)
            {
                m_bIsInfiniteResource=bool.Parse(jsonData["m_bIsInfiniteResource"].ToString());
            }
            
		}
        catch (Exception e1) { Debug.LogException(e1); }
    }
   
}
