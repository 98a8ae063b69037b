using System;
using System.Collections.Generic;

/// <summary>
/// Lazy singleton over today's quests (dataAI.dayQuestList). When dataAI.dayQuestTime is not today,
/// a new set is drawn from DayQuestConfig: one random quest of each of six random quest types.
/// Each OnQuest*Update compares require.num of the open quests of its types with the counter the
/// type names and marks the met ones finished (state 1).
/// </summary>
public class DayQuestManager
{
	public List<DayQuestXmlConfigData> dayQuestList;
	private static DayQuestManager instance;

	//每日任务数量 (TaskPanel shows six)
	private const int DAY_QUEST_COUNT = 6;

	// require.quest_type
	private const int QUEST_JUMP_OBSCLE = 1;		//一局跳跃障碍次数
	private const int QUEST_CROSS_OBSCLE = 2;		//一局穿越障碍次数
	private const int QUEST_DISTANCE = 3;			//今日跑动距离, map_id 0郊外 1森林 2城市, 其他为总和
	private const int QUEST_GET_ITEM = 4;			//一局捡到道具次数, item_id 道具id, -2为全部
	private const int QUEST_ABSORB_STAR = 5;		//今日磁铁吸到星星
	private const int QUEST_ATTACK_OBSTACLE = 6;	//今日枪击障碍物
	private const int QUEST_FLY_DIST = 7;			//今日飞行距离
	private const int QUEST_SHIELD_DIST = 8;		//今日护盾距离
	private const int QUEST_SHIELD_HURT = 9;		//今日护盾免疫次数
	private const int QUEST_DOUBLE_STAR = 10;		//今日双倍星星
	private const int QUEST_LIT_GAME = 11;			//今日小游戏次数
	private const int QUEST_NE_BUMP = 12;			//今日撞到哪鹅次数
	private const int QUEST_RESURRECTION = 13;		//一局复活次数
	private const int QUEST_RUN_TIME = 14;			//一局跑动秒数
	private const int QUEST_SCORE = 15;				//一局得分
	private const int QUEST_STAR = 16;				//今日收集星星
	private const int QUEST_TUITU = 17;				//今日恐龙撞飞障碍物
	private const int QUEST_UP_NE_DB = 18;			//一局奶度倍数
	private const int QUEST_USE_ITEM = 19;			//一局使用工具, item_id 工具id, -2为全部
	private const int QUEST_WIN_BOSS = 20;			//一局打败boss, map_id 0郊外 1森林 2城市, 其他为总和
	private const int QUEST_TYPE_MAX = 20;

	private DayQuestManager()
	{
		Init();
	}

	public static DayQuestManager GetInstance()
	{
		if (instance == null)
		{
			instance = new DayQuestManager();
		}
		instance.OnNewDay();
		return instance;
	}

	protected void Init()
	{
		// The saved list itself, so states set here are saved with the rest of dataAI.
		dayQuestList = DataManager.instance.dataAI.dayQuestList;
	}

	/// <summary>
	/// 每日刷新: the quests drawn for dataAI.dayQuestTime stay until the date changes. The daily
	/// counters of an earlier day are zeroed by DataAI.initData when the save is read.
	/// </summary>
	private void OnNewDay()
	{
		DateTime today = DateTime.Now.Date;
		if (DataManager.instance.dataAI.dayQuestTime == today && dayQuestList.Count > 0)
		{
			return;
		}
		dayQuestList.Clear();

		List<int> questTypes = new List<int>();
		for (int i = 1; i <= QUEST_TYPE_MAX; i++)
		{
			questTypes.Add(i);
		}
		while (dayQuestList.Count < DAY_QUEST_COUNT && questTypes.Count > 0)
		{
			int n_index = UnityEngine.Random.Range(0, questTypes.Count);
			int questType = questTypes[n_index];
			questTypes.RemoveAt(n_index);

			Schemas.DayQuestConfigDayQusetAttrDay_quest[] quests = DayQuestConfig.FindByChoiceType(questType);
			if (quests.Length == 0)
			{
				continue;
			}
			DayQuestXmlConfigData data = new DayQuestXmlConfigData();
			data.type_id = questType;
			data.id = quests[UnityEngine.Random.Range(0, quests.Length)].id;
			data.state = 0;
			dayQuestList.Add(data);
		}
		DataManager.instance.dataAI.dayQuestTime = today;
	}

	/// <summary>
	/// Props picked up this run, indexed by item id (the six ItemGetNum slots).
	/// </summary>
	public int[] getPropsCount()
	{
		int[] propsCount = new int[6];
		propsCount[ItemMannger.instance.xiaozhiItem_constId] = Game.GetInstance().propsGyroFlyTouchCount_n;
		propsCount[ItemMannger.instance.wangdaoItem_constId] = Game.GetInstance().propsSuperTouchCount_n;
		propsCount[ItemMannger.instance.lianggeItem_constId] = Game.GetInstance().propsAbsorbStarsTouchCount_n;
		propsCount[ItemMannger.instance.laoguoItem_constId] = Game.GetInstance().propsAttackTouchCount_n;
		propsCount[ItemMannger.instance.xiaotianItem_constId] = Game.GetInstance().propsDoubleStarsTouchCount_n;
		propsCount[ItemMannger.instance.jiaoshouItem_constId] = Game.GetInstance().propsResistTouchCount_n;
		return propsCount;
	}

	/// <summary>
	/// Marks each open quest of this type whose require.num the progress reaches as finished, and
	/// counts it toward the daily-quest achievement.
	/// </summary>
	private void JudgeQuest(int questType, Func<Schemas.DayQuestConfigDayQusetAttrDay_quest, float> progress)
	{
		for (int i = 0; i < dayQuestList.Count; i++)
		{
			if (dayQuestList[i].type_id != questType || dayQuestList[i].state != 0)
			{
				continue;
			}
			if (dayQuestList[i].xmlConfigData.require.num <= progress(dayQuestList[i].xmlConfigData))
			{
				dayQuestList[i].state = 1;
				DataManager.instance.dataAI.m_achievementData.finishDayQuestNum++;
			}
		}
	}

	private float GetMapValue(int map_id, int outValue, int forestValue, int cityValue)
	{
		if (map_id == 0)
		{
			return outValue;
		}
		if (map_id == 1)
		{
			return forestValue;
		}
		if (map_id == 2)
		{
			return cityValue;
		}
		return outValue + forestValue + cityValue;
	}

	//跳跃、穿越障碍
	public void OnObscleQuestUpdate()
	{
		JudgeQuest(QUEST_JUMP_OBSCLE, quest => DayQuestData.GetInstance().jumpObscleOnce);
		JudgeQuest(QUEST_CROSS_OBSCLE, quest => DayQuestData.GetInstance().crossObscleOnce);
	}

	//距离
	public void OnQuestDistanceUpdate()
	{
		DayQuestData data = DayQuestData.GetInstance();
		JudgeQuest(QUEST_DISTANCE, quest => GetMapValue(quest.require.map_id, data.outDist, data.forestDist, data.cityDist));
	}

	//捡道具
	public void OnQuestGetItemUpdate()
	{
		int[] propsCount = getPropsCount();
		JudgeQuest(QUEST_GET_ITEM, delegate(Schemas.DayQuestConfigDayQusetAttrDay_quest quest) {
			if (quest.require.item_id >= 0 && quest.require.item_id < propsCount.Length)
			{
				return propsCount[quest.require.item_id];
			}
			int sum = 0;
			for (int i = 0; i < propsCount.Length; i++)
			{
				sum += propsCount[i];
			}
			return sum;
		});
	}

	//道具效果
	public void OnQuestItemEffectUpdate()
	{
		DayQuestData data = DayQuestData.GetInstance();
		JudgeQuest(QUEST_ABSORB_STAR, quest => data.absorbStarNum);
		JudgeQuest(QUEST_ATTACK_OBSTACLE, quest => data.attackObstacleNum);
		JudgeQuest(QUEST_FLY_DIST, quest => data.flyDistNum);
		JudgeQuest(QUEST_SHIELD_DIST, quest => data.shieldDistNum);
		JudgeQuest(QUEST_SHIELD_HURT, quest => data.shieldHurtNum);
		JudgeQuest(QUEST_DOUBLE_STAR, quest => data.doubleStarNum);
	}

	//小游戏
	public void OnQuestLitGameUpdate()
	{
		JudgeQuest(QUEST_LIT_GAME, quest => DayQuestData.GetInstance().litGameNum);
	}

	//撞哪鹅
	public void OnQuestNEbumpUpdate()
	{
		JudgeQuest(QUEST_NE_BUMP, quest => DayQuestData.GetInstance().hitNeNum);
	}

	//复活
	public void OnQuestResurrectionUpdate()
	{
		JudgeQuest(QUEST_RESURRECTION, quest => Game.GetInstance().ResureNumber);
	}

	//跑动时间
	public void OnQuestRunTimeUpdate()
	{
		JudgeQuest(QUEST_RUN_TIME, quest => Game.GetInstance().GetGamePlayTime());
	}

	//得分
	public void OnQuestScoreUpdate()
	{
		JudgeQuest(QUEST_SCORE, quest => Game.GetInstance().CurrantScore);
	}

	//星星
	public void OnQuestStarUpdate()
	{
		JudgeQuest(QUEST_STAR, quest => DayQuestData.GetInstance().allStarNum);
	}

	//恐龙推土
	public void OnQuestTuituUpdate()
	{
		JudgeQuest(QUEST_TUITU, quest => DayQuestData.GetInstance().dinosaurObstacleNum);
	}

	//奶度倍数
	public void OnQuestUpNeDbUpdate()
	{
		Game game = Game.GetInstance();
		JudgeQuest(QUEST_UP_NE_DB, quest => game.FixedNaeDb + game.CasualNaeDb + game.FixedNaeDbUp_n + game.FixedPetDbUp_n);
	}

	//使用工具
	public void OnQuestUseItemUpdate()
	{
		int starlessUsed = Game.GetInstance().isUseStarless_b ? 1 : 0;
		int naeBroadUsed = Game.GetInstance().isUseBroad_b ? 1 : 0;
		JudgeQuest(QUEST_USE_ITEM, delegate(Schemas.DayQuestConfigDayQusetAttrDay_quest quest) {
			if (quest.require.item_id == ItemMannger.instance.starlessItem_constId)
			{
				return starlessUsed;
			}
			if (quest.require.item_id == ItemMannger.instance.naeBroadItem_constId)
			{
				return naeBroadUsed;
			}
			return starlessUsed + naeBroadUsed;
		});
	}

	//打败boss
	public void OnQuestWinbossUpdate()
	{
		DayQuestData data = DayQuestData.GetInstance();
		JudgeQuest(QUEST_WIN_BOSS, quest => GetMapValue(quest.require.map_id, data.outWinBoss, data.forestWinBoss, data.cityWinBoss));
	}
}
