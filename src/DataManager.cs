/*
 * Keeps the player's saved progress in one DataAI object behind a lazily created singleton.
 * ReadData fills that object from the JSON string held in GameDataManager's game data. SaveData
 * raises a version number, serializes the object back into the same string and asks
 * GameDataManager to save. In between, the money, item and tool methods change counts and refuse
 * to go below zero. The event counters send progress either to the active mission controller or to
 * the daily-quest totals. The two end-of-run methods add the run's score, stars and distance to
 * the totals and run the achievement and quest checks, and OnSaveEndGameData finishes by saving.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

public class DataManager{
	/// <summary>
	/// Currencies accepted by upDataMoney; getDataMoney reports only star and diamond, and
	/// upDataMoney changes nothing for RMB.
	/// </summary>
	public enum MoneyType{         
		star,
		diamond,
		cart,
		RMB
	}
	private String dataString=String.Empty; 
	 public DataAI dataAI;	
	
     /// <summary>
     /// Holds the dictionary from the last ReadData parse and stays null until ReadData has parsed
     /// a non-empty save string.
     /// </summary>
     private Dictionary<string, System.Object> jsonObjects;
	
	private static DataManager _instance;
	/// <summary>
	/// The constructor is private, so the only instance is the one built by the instance getter; it
	/// starts with a fresh DataAI that ReadData later fills.
	/// </summary>
	private DataManager(){
		dataAI=new DataAI();
	}
	/// <summary>
	/// Created on first access and kept afterwards, so every caller shares the same dataAI.
	/// </summary>
	public static DataManager instance{		
		get{
			if(_instance==null){				
				_instance=new DataManager();
			}
			return _instance;
		}
	}
	/// <summary>
	/// Ups the data money.
	/// </summary>
	/// <param name="type">type.</param>
	/// <param name="num">正数是增加,负数是减去.</param>
	public bool upDataMoney(MoneyType type,int num){
		// With infinite resources on, every request reports success and no balance changes.
		if (instance.dataAI.m_bIsInfiniteResource)
		{
			return true;
		}
		
		if(type==MoneyType.star){
			// The sum is checked before writing, so a request that would go below zero leaves the
			// balance untouched. For example, star 5 with num -7 gives -2 and returns false, while
			// num -5 leaves 0 and returns true; the diamond and cart branches follow the same
			// rule.
			int star=dataAI.star+num;
			if(star<0)
			{ 
				return false;
			}
			dataAI.star+=num;

			return true;
		}	
		else if(type==MoneyType.diamond){
			int diamond=dataAI.diamond+num;
			if(diamond<0){
				return false;
			}
			dataAI.diamond+=num;
			return true;		
		}			
		else if(type==MoneyType.cart){
			int cart=dataAI.m_nCartCount+num;
			if(cart<0){
				return false;
			}
			dataAI.m_nCartCount+=num;
			return true;		
		}		
		else if(type==MoneyType.RMB){
		}
		// When infinite resources are off, RMB ends here and reports failure without changing any
		// data.
		return false;
	}
	
	/// <summary>
	/// Cart and RMB fall through to 0 here, even though upDataMoney does change the cart count.
	/// </summary>
	public int getDataMoney(MoneyType type){
		if(type==MoneyType.star){
			return dataAI.star;
		}
		else if(type==MoneyType.diamond){
			return dataAI.diamond;
		}
		return 0;
	}
	public void ReadData(){
		// A null or empty save string leaves dataAI with the defaults from the constructor.
		dataString=GameDataManager.getInstance().gameData.code;
		if(dataString==null||dataString==String.Empty)
		{
			return;
		}
        // MiniJSON parses here, while SaveData writes with SimpleJson, so the round trip depends
        // on DataAI.initData reading the layout that SimpleJson produces for DataAI.
        jsonObjects =Json.Deserialize(dataString) as Dictionary<string, object>;
        dataAI.initData(jsonObjects);
    }
	public void SaveData(){	
		// The version goes up before serializing, so the saved copy carries the new number.
		dataAI.data_version++;
        string dataStr = SimpleJson.SimpleJson.SerializeObject(dataAI);
		// The new JSON replaces the whole code string that ReadData reads, and Save then persists
		// it.
		GameDataManager.getInstance().gameData.code=dataStr;
	    GameDataManager.getInstance().Save();
	}
	/// <summary>
	/// uid, name, NE, NE_BD and TopScore only read and write the matching dataAI fields; nothing
	/// reaches storage until SaveData runs.
	/// </summary>
	public int uid{
		get{
			return dataAI.uid;
		}
		set{
			dataAI.uid=value;
		}
	}	
	public String name{
		get{
			return dataAI.name;
		}
		set{
			dataAI.name=value;
		}
	}
	public int NE{
		get{
			return dataAI.NE;
		}
		set{
			dataAI.NE=value;
		}
	}
	/// <summary>
	/// DataBase Ne
	/// </summary>
	/// <value>The NED.</value>
	public int NE_BD{
		get{
			return dataAI.NE_DB;
		}
		set{
			dataAI.NE_DB=value;
		}
	}
	
	/// <summary>
	/// Adds one ItemAI, stamped with the current time, to the list at index item_id. That list must
	/// already exist, and getItemNumById counts its entries.
	/// </summary>
	public void upDataItem(int item_id){
		ItemAI aItem=new ItemAI();
		aItem.setData(item_id);
		dataAI.itemAIList[item_id].Add(aItem);
	}
	/// <summary>
	/// Gets the item number by identifier.
	/// </summary>
	/// <returns>The item number by identifier.</returns>
	/// <param name="item_id">Item identifier.</param>
	public int getItemNumById(int item_id){
		// Returns 0 when item_id is past the end of itemAIList or its slot is null; otherwise it
		// returns how many ItemAI entries are stored for that id.
		if(item_id<dataAI.itemAIList.Count){
			if(dataAI.itemAIList[item_id]!=null){
				return dataAI.itemAIList[item_id].Count;

			}
		}	
		return 0;		
	}	
	/// <summary>
	/// 自动工具..1为雷达，2为飞船
	/// </summary>
	/// <returns><c>true</c>, if data tool aoto was uped, <c>false</c> otherwise.</returns>
	/// <param name="tool_id">Tool identifier.</param>
	/// <param name="num">1 to 3.</param>	
	public bool upDataToolAoto(int tool_id,int num){
		// Tool ids are shifted by starlessItem_constId, so the tool with that id uses slot 0 of
		// toolAutoList and the next id uses slot 1. The getter and both use-count methods shift
		// the same way.
		tool_id-=ItemMannger.instance.starlessItem_constId;
		if(tool_id<dataAI.toolAutoList.Length){
			int msg=dataAI.toolAutoList[tool_id]+num;

			// num may be negative: a slot holding 2 with num -3 gives -1, so the call returns
			// false and the slot stays at 2.
			if(msg<0)
			{ 
				return false;
			}
			dataAI.toolAutoList[tool_id]=msg;
			return true;
		}
		// A shifted id at or past the array length reports false and changes nothing.
		return false;
	}
	/// <summary>
	/// Gets the data tool aoto.
	/// </summary>
	/// <returns>The data tool aoto.</returns>
	/// <param name="tool_id">Tool identifier.</param>
	public int getDataToolAoto(int tool_id){
		tool_id-=ItemMannger.instance.starlessItem_constId;
		if(tool_id<dataAI.toolAutoList.Length){
			return dataAI.toolAutoList[tool_id];
		}
		// -1 marks a tool id beyond toolAutoList and is kept apart from a real count of 0.
		return -1;
	}

	public void GetUseToolUp(int tool_id){
		tool_id-=ItemMannger.instance.starlessItem_constId;
		// Adds one use at the shifted index of usedAutoList, which GetUseToolNum reads back.
		dataAI.usedAutoList[tool_id]++;
	}
	
	public int GetUseToolNum(int tool_id){
		tool_id-=ItemMannger.instance.starlessItem_constId;
		if(tool_id<dataAI.usedAutoList.Length){
			return dataAI.usedAutoList[tool_id];
		}
		// -1 again marks an id beyond usedAutoList.
		return -1;
	}

	public int TopScore{
		get{return dataAI.topScore;}
		set{dataAI.topScore = value;}
	}
	//获取小游戏是否新手指引
	public bool GetSmallGameNovice(FunnyGame en_funnyGame)
	{
		// Each novice getter and setter passes through to m_noviceData; when it is null, the
		// getters report false and the setters do nothing.
		bool b_res = false;
		if (null != dataAI.m_noviceData)
		{
			b_res = dataAI.m_noviceData.GetSmallGameNovice(en_funnyGame);
		}
		return b_res;
	}
	//设置小游戏新手引导 flag
	public void SetSmallGameNovice(FunnyGame en_funnyGame,bool b_value)
	{
		if (null != dataAI.m_noviceData)
		{
			dataAI.m_noviceData.SetSmallGameNovice(en_funnyGame,b_value);
		}
	}
	//获取道具新手提示状态
	public bool GetToolsNovice(PropsState en_propsState)
	{
		bool b_res = false;
		if (null != dataAI.m_noviceData)
		{
			b_res = dataAI.m_noviceData.GetToolsNovice(en_propsState);
		}
		return b_res;
	}
	//设置道具的新手提示标签状态
	public void SetToolsNovice(PropsState en_propsState,bool b_value)
	{
		if (null != dataAI.m_noviceData)
		{
			dataAI.m_noviceData.SetToolsNovice(en_propsState,b_value);
		}
	}

	public bool GetBossNovice(EnBossKind en_bossKind)
	{
		bool b_res = false;
		if (null != dataAI.m_noviceData)
		{
			b_res = dataAI.m_noviceData.GetBossNovice(en_bossKind);
		}
		
		return b_res;

	}

	public void SetBossNovice(EnBossKind en_bossKind,bool b_value)
	{
		if (null != dataAI.m_noviceData)
		{
			dataAI.m_noviceData.SetBossNovice(en_bossKind,b_value);
		}
	}
	//获取是否进行第一次指引
	public bool GetIsFristRun()
	{
		bool b_res = false;
		if (null != dataAI.m_noviceData)
		{
			b_res = dataAI.m_noviceData.GetIsFristRun();
		}
		
		return b_res;
	}
	//设置第一次指引
	public void SetIsFristRun(bool b_isFrist)
	{
		if (null != dataAI.m_noviceData)
		{
			dataAI.m_noviceData.SetIsFristRun(b_isFrist);
		}
	}

	public void AbsorbStarNum(int n_add){
        // While a mission controller exists, the event counts only toward the mission and the
        // method returns early; otherwise it adds to the daily-quest totals in m_dayQuestData. The
        // counting methods below follow the same split.
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.MagnetGetStars, n_add);
            return;
        }
		dataAI.m_dayQuestData.absorbStarNum+=n_add;
	}

	public void AttackObstacleNum(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GunDestroy, 1);
            return;
        }
        dataAI.m_dayQuestData.attackObstacleNum ++; 
	}
	
	public void DinosaurObstacleNum(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.DinosaurHit, 1);
            return;
        }
        dataAI.m_dayQuestData.dinosaurObstacleNum ++;	
	}
	
	public void FlyDistNum(int dis_n){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.FlyDistance, dis_n);
            return;
        }
		dataAI.m_dayQuestData.flyDistNum +=dis_n;
	}
	
	public void ShieldDistNum(float dist){
        if (SceneControl.Instance.m_missionControl != null)
        {
            // The float distance is passed unchanged on both paths, unlike the whole-number
            // counters.
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.ShieldDistance, dist);
            return;
        }
		dataAI.m_dayQuestData.shieldDistNum += dist;
	}
	
	public void ShieldHurtNum(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.ShieldImmune, 1);
            return;
        }
		dataAI.m_dayQuestData.shieldHurtNum ++;
	}
	
	public void DoubleStarNum(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetDoubleStars, 1);
            return;
        }
		// Each call adds 1 to the daily counter, matching mission mode.
		dataAI.m_dayQuestData.doubleStarNum ++;
	}
	
	public void LitGameNum(){
		// A mini-game entry has no mission check; it counts in both the lifetime total and the
		// daily counter and also sends an analytics event.
		dataAI.litGameNum ++;
		dataAI.m_dayQuestData.litGameNum ++;
		DataEyeSDK.instance.CustomEvent("星星小游戏","进入");
	}
	
	public void HighwayNum(){
		dataAI.highwayNum ++;
		// The slide game keeps its own lifetime total but shares the daily litGameNum counter with
		// LitGameNum.
		dataAI.m_dayQuestData.litGameNum ++;
		DataEyeSDK.instance.CustomEvent("滑道小游戏","进入");
	}
	
	public void XiaozhiItem(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetTools, 1);
            return;
        }
		// Outside missions, each item pickup method adds one to ItemGetNum at that item's constant
		// id; inside a mission, all of them count as the same GetTools progress.
		dataAI.ItemGetNum[ItemMannger.instance.xiaozhiItem_constId] ++;
	}
	
	public void WangdaoItem(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetTools, 1);
            return;
        }
        dataAI.ItemGetNum[ItemMannger.instance.wangdaoItem_constId]++;
	}
	
	public void LianggeItem(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetTools, 1);
            return;
        }
        dataAI.ItemGetNum[ItemMannger.instance.lianggeItem_constId]++;
	}
	
	public void LaoguoItem(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetTools, 1);
            return;
        }
        dataAI.ItemGetNum[ItemMannger.instance.laoguoItem_constId]++;
	}
	
	public void XiaotianItem(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetTools, 1);
            return;
        }
        dataAI.ItemGetNum[ItemMannger.instance.xiaotianItem_constId]++;
	}
	
	public void JiaoshouItem(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.GetTools, 1);
            return;
        }
        dataAI.ItemGetNum[ItemMannger.instance.jiaoshouItem_constId]++;
	}
	
	public void CrossObscleNum(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.RollObstacle, 1);
            return;
        }
		// Outside missions, crossings and jumps go to lifetime totals on dataAI rather than to
		// m_dayQuestData.
		dataAI.crossObscleNum++;
	}
	
	public void JumpObscleNum(){
        if (SceneControl.Instance.m_missionControl != null)
        {
            SceneControl.Instance.m_missionControl.SetMissionData(EnMissionType.JumpObstacle, 1);
            return;
        }
		dataAI.jumpObscleNum ++;
	}
	
	
	/// <summary>
	/// Audio and achievement checks run first, then the run's score and stars are added to the
	/// totals and the money labels are refreshed. SaveData comes last, so all of these changes are
	/// in the saved copy.
	/// </summary>
	public void OnSaveEndGameData(){
		Music.GetInstance().Play(Music.MusicType.Back,"voice_bgm",true,1,false);

		//成就进度更新
		AchieveManager.instance.JudgeAchieveComplete();

        
		//对续命次数置0
		Game.GetInstance().ResureNumber = 0;
		
		// Outside missions, the current scene's ID is stored in SceneID; inside a mission, only
		// the stage achievements are checked.
		if (SceneControl.Instance.m_missionControl == null)
			instance.dataAI.SceneID = ConfigGenetic.GetInstance().GetScene (SceneControl.Instance.CurSceneName).ID;
		else{
			//关卡成就进度刷新
			AchieveManager.instance.JudgeGuanqiaAchieveComplete();

		}


		// 冒险成就
		MainTaskManager.GetInstance().JudgeCopterComplete();

		//UI上的退出按钮声音
		Sound.getInstance().Play("voice_click",1,false,true);
		

		//关闭人物声音
		Music.GetInstance().Stop(Music.MusicType.Boss);
		
		Music.GetInstance().Stop(Music.MusicType.Bossrun);

		dataAI.all_Score+=(int)Game.GetInstance().CurrantScore;
		//获取星星数
		dataAI.star+=(int)Game.GetInstance().CurrantStar;
		// Reports the stars gained this run to analytics, then refreshes the three money labels to
		// show the new balances.
		DataEyeSDK.instance.gainStar("游戏中获得星星",(long)(int)Game.GetInstance().CurrantStar);
		MoneyPanel.instance.ShowStarLabel();
		MoneyPanel.instance.ShowDiamondLabel();
		MoneyPanel.instance.ShowEnergyLabel();

		//这局游戏穿越和跳跃道具清空
		AchievementData.GetInstance().crossObsNum = 0;
		// The per-run crossing and jumping counts in AchievementData are reset for the next run.
		AchievementData.GetInstance().jumpObsNum = 0;

		
		//更新当前NE、NEDB
		SceneControl.Instance.UpdateNEDB();
		
		// Saving happens only after NE and NEDB have been updated.
		instance.SaveData();
	}
	
	/// <summary>
	/// Daily-quest stats are added and judged before the per-run DayQuestData counters are cleared;
	/// after that, the main-task totals and the top score are updated.
	/// </summary>
	public void OnSaveEndPage(){
		//每日任务结束数据保存与更新
		DoDayQuestData();
		JudgeDayQuest();
		DayQuestDataClear();

		dataAI.m_mainTaskData.runDist += (int)Game.GetInstance().MoveDistance;
		dataAI.m_mainTaskData.taskAddScore += (int)Game.GetInstance().CurrantScore;
		MainTaskManager.GetInstance().JudgeClassicTaskComplete();


		// score always holds the last run, while topScore changes only when this run beats it.
		instance.dataAI.score=(int)Game.GetInstance().CurrantScore;
		// On a new best, the player rank is requested when isLerpTime is set; otherwise server
		// time is requested instead.
		if(instance.dataAI.topScore<(int)Game.GetInstance().CurrantScore)
		{
			instance.dataAI.topScore=(int)Game.GetInstance().CurrantScore;

			//本地化联网，判断计时器开启
			if(instance.dataAI.isLerpTime)
			{
				HttpData.GetInstance().GetHttpPlayerRank();
			}
			else
			{
				//如果没有，请求服务器时间，开启计时器
				HttpData.GetInstance().GetServerTime();
			}

		}
	}
	
	/// <summary>
	///   获取今日完成任务数量
	/// </summary>
	/// <returns></returns>
	public int GetFinishedTask(){
		
		// Counts entries with state 1, stores the count in taskFinishedNum and also returns it;
		// JudgeDayQuest relies on that stored value.
		var array = instance.dataAI.dayQuestList.ToArray();
		DayQuestXmlConfigData[] temp1 = Array.FindAll(array, re => re.state == 1);
		dataAI.taskFinishedNum = temp1.Length;
        return dataAI.taskFinishedNum;
	
	}
	
	/// <summary>
	///    获取今日领取任务数量
	/// </summary>
	/// <returns></returns>
	public int GetRecievedTask(){
		
		// Works like GetFinishedTask but counts state 2 into taskRecievedNum.
		var array = instance.dataAI.dayQuestList.ToArray();
		DayQuestXmlConfigData[] temp1 = Array.FindAll(array, re => re.state == 2);
		dataAI.taskRecievedNum = temp1.Length;
        return dataAI.taskRecievedNum;
			
	}
	
	/// <summary>
	///   获取成就  完成任务数量
	/// </summary>
	/// <returns></returns>
	public int GetFinishedAchieve(){
		
		// The achievement counterparts of the two task counters, working over achieveList with the
		// same state values 1 and 2.
		var array = instance.dataAI.achieveList.ToArray();
		AchieveXmlConfigData[] temp1 = Array.FindAll(array, re => re.state == 1);
		dataAI.achieveFinishedNum = temp1.Length;
        return dataAI.achieveFinishedNum;
	
	}
	
	/// <summary>
	///   获取成就  领取任务数量
	/// </summary>
	/// <returns></returns>
	public int GetRecievedAchieve(){
		
		var array = instance.dataAI.achieveList.ToArray();
		AchieveXmlConfigData[] temp1 = Array.FindAll(array, re => re.state == 2);
		dataAI.achieveRecievedNum = temp1.Length;
        return dataAI.achieveRecievedNum;
			
	}
	
	
	
	/// <summary>
	///   处理今日数据
	/// </summary>
	private void DoDayQuestData(){
		// Scene IDs 0, 1 and 2 add this run's distance to the matching daily and achievement
		// distance. Any other ID adds no distance, but the NE hits and stars below are still
		// added.
		if(ConfigGenetic.GetInstance().GetScene(SceneControl.Instance.CurSceneName).ID == 0){
			dataAI.m_dayQuestData.outDist +=  (int)Game.GetInstance().MoveDistance;
			dataAI.m_achievementData.achieveOutDist += (int)Game.GetInstance().MoveDistance;
		}else if( ConfigGenetic.GetInstance().GetScene(SceneControl.Instance.CurSceneName).ID == 1){
			dataAI.m_dayQuestData.forestDist +=  (int)Game.GetInstance().MoveDistance;
			dataAI.m_achievementData.achieveForestDist += (int)Game.GetInstance().MoveDistance;
		}else if( ConfigGenetic.GetInstance().GetScene(SceneControl.Instance.CurSceneName).ID == 2){
			dataAI.m_dayQuestData.cityDist +=  (int)Game.GetInstance().MoveDistance;
			dataAI.m_achievementData.achieveCityDist += (int)Game.GetInstance().MoveDistance;
		}else{
			
		}		
			
		dataAI.m_dayQuestData.hitNeNum +=  Game.GetInstance().CasualNae;
		//今日获得星星收集总数
		dataAI.m_dayQuestData.allStarNum +=  (int)Game.GetInstance().CurrantStar;            
	}
	
	/// <summary>
	///   判断今日任务
	/// </summary>
	private void JudgeDayQuest(){
		// Keeps the finished count from before the quest updates; GetFinishedTask then recounts,
		// and if 2 finished becomes 3, the quest display is refreshed.
		int tempnum = dataAI.taskFinishedNum;
		DayQuestManager.GetInstance().OnObscleQuestUpdate();
		DayQuestManager.GetInstance().OnQuestDistanceUpdate();
		DayQuestManager.GetInstance().OnQuestGetItemUpdate();
		DayQuestManager.GetInstance().OnQuestItemEffectUpdate();            
		DayQuestManager.GetInstance().OnQuestLitGameUpdate();
		DayQuestManager.GetInstance().OnQuestNEbumpUpdate();
		DayQuestManager.GetInstance().OnQuestResurrectionUpdate();
		DayQuestManager.GetInstance().OnQuestRunTimeUpdate();
		DayQuestManager.GetInstance().OnQuestScoreUpdate();
		DayQuestManager.GetInstance().OnQuestStarUpdate();
		DayQuestManager.GetInstance().OnQuestTuituUpdate();
		DayQuestManager.GetInstance().OnQuestUpNeDbUpdate();
		DayQuestManager.GetInstance().OnQuestUseItemUpdate();
		DayQuestManager.GetInstance().OnQuestWinbossUpdate();
		
		GetFinishedTask();
		
		if(dataAI.taskFinishedNum != tempnum){
			DailyQuestFinishCallback();
		}
	
	}
	
	/// <summary>
	/// Resets the per-run counters on the DayQuestData singleton; OnSaveEndPage calls it after
	/// JudgeDayQuest.
	/// </summary>
	private void DayQuestDataClear(){
		//每日任务数据清零
		DayQuestData.GetInstance().jumpObscleOnce = 0;
		DayQuestData.GetInstance().crossObscleOnce = 0;
		DayQuestData.GetInstance().cityWinBoss = 0;
		DayQuestData.GetInstance().outWinBoss = 0;
		DayQuestData.GetInstance().forestWinBoss = 0;
	}
	
	/// <summary>
	///   每日任务完成回调
	/// </summary>
	private void DailyQuestFinishCallback(){
		// Skipped when no MoneyPanel instance exists.
		if(MoneyPanel.instance){
			MoneyPanel.instance.UpdateQuestShow();
		}
	}

}
