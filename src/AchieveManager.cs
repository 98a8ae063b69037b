/*
 * Keeps one claim state and one progress value for each configured achievement, and re-evaluates
 * them from game and save data. A single lazily created instance builds its list from
 * DataManager's saved achievement list, adding one entry per config row when no JSON-loaded
 * entries exist. Each Judge method refreshes the cached config count, runs its own set of per-type
 * checks, and lets DataManager recount finished achievements. If that count changed, it refreshes
 * the money panel's quest display. Every check walks config row i and list entry i together, sets
 * state 1 only where it is not already 2, and many also record progress in finishScoll.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchieveManager{
	/// <summary>
	/// Same list object as DataManager's dataAI.achieveList, so states written here are the ones
	/// DataManager sees; entry i is always read alongside config row i.
	/// </summary>
	public List<AchieveXmlConfigData> achieveList;
	static AchieveManager _instance;
	/// <summary>
	/// Number of config rows, refreshed by each Judge method before its checks. Every check loops
	/// up to it, so it must be set first, and achieveList must hold at least this many entries.
	/// </summary>
	int count;

	/// <summary>
	/// Private so only the instance property creates it; because init runs here, DataManager's save
	/// data must already be loaded on first access.
	/// </summary>
	private AchieveManager()
	{
		init();
	}
	/// <summary>
	/// Created on first read and reused on every later read.
	/// </summary>
	public static AchieveManager instance{
		get {
			if(_instance==null){
				_instance=new AchieveManager();
			}
				return _instance;
		}
		}
	protected void init()
	{

        // Taken by reference, so the entries appended below land directly in DataManager's saved
        // data.
        achieveList = DataManager.instance.dataAI.achieveList;
        //查看本地存储的是否为json数据 是直接使用  不是就重新初始化
        if (GameDataManager.getInstance().IsJson && achieveList.Count > 0)
        {
            return;
        }

        // Entry i gets id i, and setting id fetches that row through AchieveConfig.findAttrById,
        // so list order matches config order; any entries already in the list stay in front of the
        // new ones.
        Schemas.AchieveConfigAchieveAttr[] achieveArr =  AchieveConfig.getAll();
        int achieveCount = achieveArr.Length;
        for (int i = 0; i< achieveCount;i++)
        {
            AchieveXmlConfigData one = new AchieveXmlConfigData();
            one.id = i;
            achieveList.Add(one);
        }

	}
	////――――――――――――――――――――――――――――――――――――成就完成判定――――――――――――――――――――――――――――――――――

	/// <summary>/// Jude achieve complete./// </summary>
	public void JudgeAchieveComplete(){
		// Snapshot taken before any check, so the count after GetFinishedAchieve can be compared
		// with it.
		int achieveFinishedNum = DataManager.instance.dataAI.achieveFinishedNum;
		count = AchieveConfig.getAll().Length;
		//调用每项成就完成的函数
		OnAchieveNEbumpUpdate();
		OnAchieveUseItemUpdate ();
		OnAchieveGetItemUpdate ();
		OnAchieveResurrectionUpdate ();
		OnAchieveDistanceUpdate ();
		OnAchieveStarUpdate ();
		OnAchieveAllItemUpdate ();
		OnAchieveWinbossUpdate ();
		OnAchieveRunNumUpdate ();
		OnAchieveSlideUpdate ();
		OnAchieveScoreUpdate ();
		OnAchieveDayQuestUpdate ();
		OnAchieveJumpObscaleUpdate ();
		OnAchieveCrossObscaleUpdate ();

		// Runs after all checks so it sees the states they set; the callback fires only when
		// achieveFinishedNum differs from the snapshot.
		DataManager.instance.GetFinishedAchieve();
		if(DataManager.instance.dataAI.achieveFinishedNum != achieveFinishedNum) {
			AchieveFinishCallback();
		}

   }   


	/*** 关卡中的条件判定 **/
	public void JudgeGuanqiaAchieveComplete(){
		// Only type 22 level-star rows are checked here, followed by the same snapshot-and-compare
		// steps.
		int achieveFinishedNum = DataManager.instance.dataAI.achieveFinishedNum;
		count = AchieveConfig.getAll().Length;
		//调用每项成就完成的函数
		OnAchieveGuanqiaUpdate ();
		DataManager.instance.GetFinishedAchieve();
		if(DataManager.instance.dataAI.achieveFinishedNum != achieveFinishedNum) {
			AchieveFinishCallback();
		}
	}

	/*** UI中的条件判定 **/
	public void JudgeUIAchieveComplete(){
		// A return inside one of the checks below ends only that check; the following calls still
		// run.
		int achieveFinishedNum = DataManager.instance.dataAI.achieveFinishedNum;
		count = AchieveConfig.getAll().Length;
		//调用每项成就完成的函数
		OnAchieveOneCharacterUnLockUpdate ();
		OnAchieveCharacterLockUpdate ();
		OnAchieveCharacterOneUpdate ();
		OnAchieveCharacterLevelUpdate ();
		OnAchievePetLockUpdate ();
		OnAchieveStarUpdate ();
		OnAchieveOnePetUpdate ();
		OnAchievePetLevelUpdate ();


		DataManager.instance.GetFinishedAchieve();
		if(DataManager.instance.dataAI.achieveFinishedNum != achieveFinishedNum) {
			AchieveFinishCallback();
		}
	}

	private void AchieveFinishCallback()
	{
		// Runs only when a MoneyPanel instance is present, so in a scene without it nothing is
		// refreshed.
		if (MoneyPanel.instance) {
			MoneyPanel.instance.UpdateQuestShow ();
		}
	}

	/// <summary>
	/// 判定每项成就完成的函数,首先应判断该条成就可不可领取，避免每帧执行检索操作;
	/// 最后赋值成就的finishScore用于界面成就最上方成就进度管理（finishScore / config.num == 完成度）;
	/// </summary>
	///
	//成就1、噢娜嘿哟
	void OnAchieveNEbumpUpdate(){
		// Adds this run's CasualNae to the total on every call, so calling JudgeAchieveComplete
		// twice for one run counts it twice: a total of 10 with 3 this run becomes 13, then 16.
		int improveScore =Game.GetInstance().CasualNae;//某次完成的任务成就总次数
		DataManager.instance.dataAI.all_CasualNae+=improveScore;//累加完成总数
		for(int i =0;i<count;i++){

			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 1){
				// some 0 rows need a single run's count to reach num and store no progress.
				if(AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2 && AchieveConfig.config.AchieveAttr[i].require.num<=improveScore && achieveList[i].state != 2){
					achieveList[i].state = 1;	//成就
				}
				//设置arraylist每项成就的完成进度;
				if(AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2){
					// some 1 rows show the running total as progress; for example, num 50 with a
					// total of 50 makes the entry claimable.
					achieveList[i].finishScoll=DataManager.instance.dataAI.all_CasualNae;
					if(AchieveConfig.config.AchieveAttr[i].require.num <= DataManager.instance.dataAI.all_CasualNae && achieveList[i].state !=2){
						achieveList[i].state=1;
					}
				}
			}
		}

	}

	//使用道具成就
	void OnAchieveUseItemUpdate(){
		for(int i =0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 2 && AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2)
			{
				// The item id comes from the entry's cached config (set through its id), while num
				// comes from config row i.
				int ItemId=achieveList[i].achieveConfigData.require.item_id;
				achieveList[i].finishScoll = DataManager.instance.GetUseToolNum(ItemId);
				// Only the four listed item ids can make the entry claimable; rows for other items
				// still get progress but keep their state.
				if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.GetUseToolNum(ItemId))
				{
					if(ItemId==ItemMannger.instance.threeLoveBag_constId && achieveList[i].state!=2)
					{
					  achieveList[i].state = 1;
					}
					if(ItemId==ItemMannger.instance.sevenLoveBag_constId && achieveList[i].state!=2)
					{
					  achieveList[i].state = 1;
					}
					if(ItemId==ItemMannger.instance.naeBroadItem_constId && achieveList[i].state!=2)
					{
					  achieveList[i].state = 1;
					}
					if(ItemId==ItemMannger.instance.starlessItem_constId && achieveList[i].state!=2)
					{
					  achieveList[i].state = 1;
					}
				}
			}
		}
	}

	//获得道具数量
	void OnAchieveGetItemUpdate(){

		int[] propTypes = DayQuestManager.GetInstance ().getPropsCount ();
		for (int i = 0; i < count; i++) {
			if (AchieveConfig.config.AchieveAttr [i].require.achieve_type == 5 && AchieveConfig.config.AchieveAttr [i].require.some == 1&& AchieveConfig.config.AchieveAttr [i].require.map_id == -2) {
				int itemID = AchieveConfig.config.AchieveAttr [i].require.item_id;
				// itemID must lie between 0 and the length of the array from getPropsCount; rows
				// outside that range get neither progress nor a state change.
				if(itemID>=0 && itemID < propTypes.Length){
				achieveList [i].finishScoll = DataManager.instance.dataAI.ItemGetNum [itemID];
				if (AchieveConfig.config.AchieveAttr [i].require.num <= DataManager.instance.dataAI.ItemGetNum [itemID] && achieveList [i].state != 2) {

					achieveList [i].state = 1;
				}
			}
		}
	}
	}

	//复活成就
	void OnAchieveResurrectionUpdate(){
		for(int i =0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 4 && AchieveConfig.config.AchieveAttr[i].require.some == 1&& AchieveConfig.config.AchieveAttr[i].require.map_id == -2)
			{
				// Progress and threshold both use the saved revival count, so this is cumulative
				// across runs.
				achieveList[i].finishScoll = DataManager.instance.dataAI.resurrectionNum;
				if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.resurrectionNum && achieveList[i].state!=2)
				{
				  achieveList[i].state = 1;
				}
			}
		}

	}


	//距离成就
	void OnAchieveDistanceUpdate(){
		for(int i = 0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 6) {
				if(AchieveConfig.config.AchieveAttr[i].require.some == 1){
				// map_id picks the saved distance: 0 reads achieveOutDist, 1 achieveForestDist, 2
				// achieveCityDist; any other map_id leaves some 1 rows unchanged.
				if (AchieveConfig.config.AchieveAttr [i].require.map_id == 0) {
						achieveList[i].finishScoll=DataManager.instance.dataAI.m_achievementData.achieveOutDist;
					if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.m_achievementData.achieveOutDist&&achieveList[i].state!=2){
						achieveList[i].state=1;
					}
				} else if (AchieveConfig.config.AchieveAttr [i].require.map_id == 1) {
						achieveList[i].finishScoll=DataManager.instance.dataAI.m_achievementData.achieveForestDist;
						if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.m_achievementData.achieveForestDist&&achieveList[i].state!=2){
						achieveList[i].state=1;
					}
				}else if (AchieveConfig.config.AchieveAttr [i].require.map_id == 2) {
						achieveList[i].finishScoll=DataManager.instance.dataAI.m_achievementData.achieveCityDist;
						if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.m_achievementData.achieveCityDist&&achieveList[i].state!=2){
						achieveList[i].state=1;
					}
				}
				}
				// some 0 rows compare the current run's MoveDistance instead of a saved total and
				// store no progress.
				if(AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2 && AchieveConfig.config.AchieveAttr[i].require.num <= Game.GetInstance().MoveDistance && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
			}
		}
	}

	//星星成就
	void OnAchieveStarUpdate(){
		// The current run's star count, truncated to int, is used only by some 0 rows; some 1 rows
		// use the saved star total.
		int lastScore =(int) Game.GetInstance().CurrantStar;
		
		for(int i =0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 7)
			{
				if(AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2){
					achieveList[i].finishScoll=DataManager.instance.dataAI.star;
					if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.star && achieveList[i].state!=2)
					{
					   achieveList[i].state = 1;
					}

				}
				if(AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2 && AchieveConfig.config.AchieveAttr[i].require.num <= lastScore && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
			}
		}
	}
	
	//获得全部道具成就
	void OnAchieveAllItemUpdate(){

		for(int i = 0;i<count;i++){
			// Only rows with item_id -2 are checked; all six prop touch counters in Game must be
			// at least 1 in this run.
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 5 && AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2 && AchieveConfig.config.AchieveAttr[i].require.item_id == -2){
				if( Game.GetInstance().propsSuperTouchCount_n>=1&&
				   Game.GetInstance().propsGyroFlyTouchCount_n>=1 &&  Game.GetInstance().propsAbsorbStarsTouchCount_n>=1&&
				   Game.GetInstance().propsAttackTouchCount_n>=1&&  Game.GetInstance().propsDoubleStarsTouchCount_n>=1 &&
				   Game.GetInstance().propsResistTouchCount_n>=1 && achieveList[i].state != 2
				   ){
					achieveList[i].state = 1;
				}
			}
		}
	}

	//打败boss成就
	void OnAchieveWinbossUpdate(){
		for(int i =0;i<count;i++){
			// No some or map_id filter here: every type 3 row compares num with the saved
			// beatAnJieNum.
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 3 && AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.beatAnJieNum && achieveList[i].state != 2){
				achieveList[i].state = 1;
			}
		}
	}

	//开启某个角色成就
	void OnAchieveOneCharacterUnLockUpdate(){
		int charaterCount = DataManager.instance.dataAI.characterList.Count;
		for(int i =0;i<count;i++){
			if(achieveList[i].achieveConfigData.require.achieve_type == 8){
			for(int j = 0; j < charaterCount; j++){
				// The test reads the character at the row's character_id, not at j, so each pass
				// repeats the same check. An isLock of true makes the row claimable, and an empty
				// character list skips it.
				if (DataManager.instance.dataAI.characterList [achieveList [i].achieveConfigData.require.character_id].isLock && achieveList [i].state != 2) {
							achieveList[i].state=1;
						}
					}
				}
			}
	}

	//开启所有角色成就
	void OnAchieveCharacterLockUpdate(){
		int charaterCount=DataManager.instance.dataAI.characterList.Count;
		for(int i=0;i<count;i++){
			if(achieveList[i].achieveConfigData.require.achieve_type==15){
				for(int j=0;j<charaterCount;j++){
					if(!DataManager.instance.dataAI.characterList[j].isLock){

						// Reached on the first character whose isLock is false. Progress becomes
						// the count of characters with isLock true, and state is set to 0 whatever
						// it was. The return leaves this whole method, so later rows go unchecked
						// on this call; for example, 5 characters with 3 at isLock true gives
						// progress 3.
						CharacterXmlConfigData[] characterArr = DataManager.instance.dataAI.characterList.ToArray();
						CharacterXmlConfigData[] levelFilterCharacter = System.Array.FindAll(characterArr,
							re =>{
								bool isLock = true;
								return re.isLock == isLock;
							});
						achieveList[i].finishScoll=levelFilterCharacter.Length;
						Debug.Log("解锁所有角色进度    :  "+achieveList[i].finishScoll );
		               achieveList[i].state=0;
						return;
					}
				}
				// Reached only when no character has isLock false, which includes an empty list.
				if(achieveList[i].state!=2){
					achieveList[i].state=1;
				}
			}
		}
	}

	//进阶某个角色成就
	void OnAchieveCharacterOneUpdate(){
		int charaterCount= DataManager.instance.dataAI.characterList.Count;
		// A copy is sorted by level, highest first, so list[0] is the top level while
		// characterList keeps its own order.
		CharacterXmlConfigData[] characterArr = new CharacterXmlConfigData[charaterCount];
		DataManager.instance.dataAI.characterList.CopyTo(characterArr, 0);

		List<CharacterXmlConfigData> list = new List<CharacterXmlConfigData> ();
			
				for (int s = 0; s < charaterCount; s++) {
					list.Add (characterArr [s]);
                }
	
		//对集合按等级降序
		list.Sort (delegate(CharacterXmlConfigData x, CharacterXmlConfigData y) {
			return  y.level-x.level;

		});

		for (int i = 0; i < count; i++) {
			if (achieveList [i].achieveConfigData.require.achieve_type == 16) {
				for (int j = 0; j < charaterCount; j++) {
					// Progress is the highest character level; j == 0 is reached only for a
					// non-empty list, so list[0] exists.
					if (j == 0) {
						achieveList [i].finishScoll = list [0].level;
					}
					// Any character at level 5 or above makes the row claimable.
					if (DataManager.instance.dataAI.characterList [j].level >= 5 && achieveList [i].state != 2) {
						achieveList [i].state = 1;
					}
				}
			}
		}

	}
	//进阶所有角色成就
	void OnAchieveCharacterLevelUpdate(){
		int charaterCount = DataManager.instance.dataAI.characterList.Count;
		for(int i =0;i<count;i++){
			if(achieveList[i].achieveConfigData.require.achieve_type == 17){
				for(int j = 0; j < charaterCount; j++){
					// Any character not at exactly level 5 sets progress to the number at level 5,
					// forces state 0 and leaves the method; for example, 4 characters with 2 at
					// level 5 gives progress 2.
					if (DataManager.instance.dataAI.characterList [j].level != 5) {
					
						CharacterXmlConfigData[] characterArr = DataManager.instance.dataAI.characterList.ToArray();
						CharacterXmlConfigData[] levelFilterCharacter = System.Array.FindAll(characterArr,
							re =>{
								return re.level == 5;
							});
						achieveList[i].finishScoll=levelFilterCharacter.Length;
						achieveList[i].state=0;
						return;
					}
					}
				// Reached only when every character is at level 5 or the list is empty.
				if(achieveList[i].state!=2){
					achieveList[i].state=1;
				}
				}
			}
	}

	//开启所有宠物成就
	void OnAchievePetLockUpdate(){
		int petCount=DataManager.instance.dataAI.petList.Count;
		for(int i=0;i<count;i++){
			if(achieveList[i].achieveConfigData.require.achieve_type==12){
				// Net effect per row: state ends at 1 (unless already 2) only if every pet has
				// isLock true; an empty pet list leaves state as it was.
				for(int j=0;j<petCount;j++){
					// A locked pet stops the method; every unlocked pet seen first sets state 1
					// unless the entry was already claimed.
					if(!DataManager.instance.dataAI.petList[j].isLock){
						// A pet whose isLock is false leads here: progress is the count of pets
						// with isLock true, state is forced to 0, and the return skips any later
						// rows.
						PetXmlConfigData[] petArr = DataManager.instance.dataAI.petList.ToArray();
						PetXmlConfigData[] levelFilterCharacter = System.Array.FindAll(petArr,
							re =>{
								bool isLock = true;
								return re.isLock == isLock;
							});
						achieveList[i].finishScoll=levelFilterCharacter.Length;
						achieveList[i].state=0;
						return;
					}else if(achieveList[i].state!=2){
						achieveList[i].state=1;
					}

				
				}
			}
		}
	}
	//进阶某个宠物成就
	void OnAchieveOnePetUpdate(){
		int petCount = DataManager.instance.dataAI.petList.Count;
		// Same descending-by-level copy as the character check, so list[0] holds the highest pet
		// level.
		PetXmlConfigData[] petArr = new PetXmlConfigData[petCount];
		DataManager.instance.dataAI.petList.CopyTo(petArr, 0);

		List<PetXmlConfigData> list = new List<PetXmlConfigData> ();

		for (int s = 0; s < petCount; s++) {
			list.Add (petArr [s]);
		}

		//对集合按等级降序
		list.Sort (delegate(PetXmlConfigData x, PetXmlConfigData y) {
			return  y.level-x.level;

		});

		for (int i = 0; i < count; i++) {
			if (achieveList [i].achieveConfigData.require.achieve_type == 13) {
				for (int j = 0; j < petCount; j++) {
					if (j == 0) {
						achieveList [i].finishScoll = list [0].level;
					}
					// Unlike the character check, only a pet at exactly level 5 qualifies.
					if (DataManager.instance.dataAI.petList [j].level == 5 && achieveList [i].state != 2) {
						achieveList [i].state = 1;
					} 
				}
			}
		}

	}
	//进阶所有宠物成就
	void OnAchievePetLevelUpdate(){
		int petCount = DataManager.instance.dataAI.petList.Count;
		for(int i =0;i<count;i++){
			if(achieveList[i].achieveConfigData.require.achieve_type == 14){
			for(int j = 0; j < petCount; j++){
					// Like the pet-unlock check, a level-5 pet sets state 1 unless the entry was
					// already claimed.
					if(DataManager.instance.dataAI.petList[j].level!=5){//pet
						// The first pet not at level 5 sets progress to the count at level 5,
						// forces state 0 and ends the method; an empty list leaves state
						// untouched.
						PetXmlConfigData[] petArr = DataManager.instance.dataAI.petList.ToArray();
						PetXmlConfigData[] levelFilterCharacter = System.Array.FindAll(petArr,
							re =>{
								return re.level == 5;
							});
						achieveList[i].finishScoll=levelFilterCharacter.Length;
						achieveList[i].state=0;
						return;
					}else if(achieveList[i].state!=2){
						achieveList[i].state=1;
					}
					
				}
			}
		}
	}

	//跑动次数达到某个节点
	void OnAchieveRunNumUpdate(){
		for(int i = 0;i<count;i++){
			// This is a cumulative run count, and the Debug.Log fires for every matching row on
			// every call.
			if(AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.map_id == -2 && AchieveConfig.config.AchieveAttr[i].require.achieve_type == 11){
				achieveList[i].finishScoll=DataManager.instance.dataAI.all_runNum;
				Debug.Log("累计跑动次数进度:"+achieveList[i].finishScoll);

				if(AchieveConfig.config.AchieveAttr[i].require.num<=DataManager.instance.dataAI.all_runNum && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
			}
		}
	}

	//在关卡或排行榜界面滑动的成就
	void OnAchieveSlideUpdate(){
		for(int i = 0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 9){
				// lit_game picks the counter: 1 reads litGameNum, 2 reads highwayNum; num comes
				// from the entry's cached config.
				if(AchieveConfig.config.AchieveAttr[i].require.lit_game == 1){
					achieveList[i].finishScoll=DataManager.instance.dataAI.litGameNum;
					if(DataManager.instance.dataAI.litGameNum>=achieveList[i].achieveConfigData.require.num&&achieveList[i].state!=2){
						achieveList[i].state=1;
					}
				}
				if(AchieveConfig.config.AchieveAttr[i].require.lit_game == 2){
					achieveList[i].finishScoll=DataManager.instance.dataAI.highwayNum;
					if(DataManager.instance.dataAI.highwayNum>=achieveList[i].achieveConfigData.require.num&&achieveList[i].state!=2){
						achieveList[i].state=1;
					}
				}
			}
		}
	}
	//获得200000分
	void OnAchieveScoreUpdate(){
		for(int i = 0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 18){
				// some 0 compares the current run's score truncated to int, and some 1 compares
				// the saved all_Score; neither stores progress.
				if(AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.num <= (int)Game.GetInstance().CurrantScore && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
				if(AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.num <= DataManager.instance.dataAI.all_Score && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
			}
		}
	}
	//跳跃通过障碍物成就
	void OnAchieveJumpObscaleUpdate(){
		for(int i = 0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 19){
				// some 0 reads the AchievementData singleton that OnJumpEvent increments; some 1
				// reads the saved jumpObscleNum.
				if(AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.num <= AchievementData.GetInstance().jumpObsNum && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
				if(AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.num <= DataManager.instance.dataAI.jumpObscleNum && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
			}
		}
	}
	//穿越障碍物成就
	void OnAchieveCrossObscaleUpdate(){
		for(int i = 0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 20){
				// Same split as the jump check, using crossObsNum for one run and crossObscleNum
				// for the saved total.
				if(AchieveConfig.config.AchieveAttr[i].require.some == 0 && AchieveConfig.config.AchieveAttr[i].require.num <= AchievementData.GetInstance().crossObsNum && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
				if(AchieveConfig.config.AchieveAttr[i].require.some == 1 && AchieveConfig.config.AchieveAttr[i].require.num <= DataManager.instance.dataAI.crossObscleNum && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}
			}
		}
	}

	//每日任务成就
	void OnAchieveDayQuestUpdate(){
		for(int i =0;i<count;i++){
			// Reads finishDayQuestNum from dataAI.m_achievementData, not from the AchievementData
			// singleton.
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 21 && AchieveConfig.config.AchieveAttr[i].require.num <= DataManager.instance.dataAI.m_achievementData.finishDayQuestNum && achieveList[i].state != 2){
				achieveList[i].state = 1;
			}
		}
	}

	//关卡中三星成就
	void OnAchieveGuanqiaUpdate(){
		for(int i =0;i<count;i++){
			if(AchieveConfig.config.AchieveAttr[i].require.achieve_type == 22){
				// missionIndex is one past MAX_MISSION_INDEX; it is both the key that must exist
				// below and the number of leading levels compared.
				int missionIndex = MissionSceneController.MAX_MISSION_INDEX;
				missionIndex++;
				// For the row tied to the selected level, that level's stars must reach num; if no
				// stars are stored for it, the return ends the whole method and later rows are
				// skipped.
				if(AchieveConfig.config.AchieveAttr[i].require.guanqia_id == SceneControl.Instance.GetSelectMissionIndex()){
					if(!DataManager.instance.dataAI.m_missionData.m_dicStarsInfo.ContainsKey(SceneControl.Instance.GetSelectMissionIndex()))
						return;
					if(AchieveConfig.config.AchieveAttr[i].require.num <= DataManager.instance.dataAI.m_missionData.m_dicStarsInfo[SceneControl.Instance.GetSelectMissionIndex()] && achieveList[i].state != 2){
						achieveList[i].state = 1;
					}
				}

				// Rows wait until a star entry exists for missionIndex. After that, keys 0 to
				// missionIndex - 1 are read with the indexer, which throws KeyNotFoundException if
				// one is missing; with missionIndex 3, keys 0, 1 and 2 must each equal num.
				if(!DataManager.instance.dataAI.m_missionData.m_dicStarsInfo.ContainsKey(missionIndex))
					continue;
				// Every level up to missionIndex must have exactly num stars; the first mismatch
				// ends this check.
				bool allMatch = true;
				for(int j=0;j< missionIndex;j++){

					if(DataManager.instance.dataAI.m_missionData.m_dicStarsInfo[j] != AchieveConfig.config.AchieveAttr[i].require.num){
						allMatch = false;
						break;
					}
				}
				if(allMatch && achieveList[i].state != 2){
					achieveList[i].state = 1;
				}


			}
		}
	}

}
