/*
 * Tracks a sequential list of main tasks and grants their rewards. A lazily created singleton
 * builds the task list in Init and shares the list object held by DataManager's dataAI. Each
 * public Judge*Complete method takes the current task as the count of entries in state 2 and runs
 * every checker for one group of task types on it. When the task is then in state 1, the character
 * list panel is notified if it is active. MainTaskCompleteCall moves a task to state 2, adds its
 * award to the player data and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class MainTaskManager
{
    /// <summary>
    /// Each checker indexes this list and DayQuestConfig.GetAll() with the same task id, so the two
    /// must line up entry for entry.
    /// </summary>
    public List<MainTaskXmlConfigData> mainTaskList;
    private static MainTaskManager instance;

    private MainTaskManager()
    {
        Init();
    }

    /// <summary>
    /// Created on first call, and the constructor runs Init, so the list is built before any Judge
    /// method uses it.
    /// </summary>
    public static MainTaskManager GetInstance()
    {
        if (instance == null)
        {
            instance = new MainTaskManager();
        }
        return instance;
    }

	protected void Init()
	{
        // The shared list is assigned rather than copied, so entries added below and later state
        // changes land in the player data that SaveData stores.
        mainTaskList = DataManager.instance.dataAI.mainTaskList;
        GameDataManager gdm = GameDataManager.getInstance();
        // With JSON data, a non-empty loaded list is kept as it is; otherwise one entry per
        // DayQuestConfig entry is appended with ids 0, 1, 2…, and each id setter fetches its
        // config.
        if (gdm.IsJson)
        {
            if (mainTaskList.Count > 0)
            {
                return;
            }
        }
        int newTaskDataLength = DayQuestConfig.GetAll().Length;
        for (int i = 0; i < newTaskDataLength; i++)
        {
            MainTaskXmlConfigData data = new MainTaskXmlConfigData();
            data.id = i;
            mainTaskList.Add(data);
        }
	}
	/// <summary>
	/// Counts entries in state 2, and callers use the count as the index of the current task, so
	/// tasks advance strictly in order. For example, tasks 0 and 1 in state 2 give 2, and task 2 is
	/// checked next.
	/// </summary>
	public int GetCompleteNum(){
        MainTaskXmlConfigData[] array = DataManager.instance.dataAI.mainTaskList.ToArray();
        MainTaskXmlConfigData[] selectArray = System.Array.FindAll(array, re => re.complete == 2);
        return selectArray.Length;

	}

    /// <summary>
    /// length_n receives the current task index, and the panel is updated only while
    /// CharacterListPanel is active and its instance exists.
    /// </summary>
    private void hasCompleteMainQuestCallback(int length_n)
    {
        if (UIManager.getInstance().isPanelActive("CharacterListPanel") == true)
        {
            if (CharacterListPanel.instance)
            {
                CharacterListPanel.instance.UpdateMainQuestBtn(false, length_n);
            }
        }
    }

	/// <summary>
	/// Sets state 2 before adding the star, diamond, NE and energy awards, so the single SaveData
	/// call at the end stores the new state and the new totals together.
	/// </summary>
	public void MainTaskCompleteCall(int task_id){
		SetTaskState(task_id,2);

        DataManager.instance.dataAI.star += mainTaskList[task_id].mainTaskConfigData.award.star;

        DataManager.instance.dataAI.diamond += mainTaskList[task_id].mainTaskConfigData.award.diamond;
        DataManager.instance.dataAI.NE += mainTaskList[task_id].mainTaskConfigData.award.NE;

        int num = mainTaskList[task_id].mainTaskConfigData.award.energy;
        DataManager.instance.dataAI.m_heartData.OnAddHeart(num);
        DataManager.instance.SaveData();
	}
	public void JudgeClassicTaskComplete(){
		int task_id = GetInstance().GetCompleteNum ();
		// Once every task is in state 2 the count equals the list size, and nothing more is
		// checked.
		if (task_id >= mainTaskList.Count) {
			return;
		}
		// Runs the run-count, score, star, distance and boss checkers; only the one matching the
		// task's task_type acts.
		JudgeClassicTask (task_id);
        // State 1 is set by the checkers when a goal is met, so the panel is told while the task
        // is met but not yet completed through MainTaskCompleteCall.
        if (mainTaskList[task_id].complete == 1)
        {
            this.hasCompleteMainQuestCallback(task_id);
        }
	}
	private void JudgeClassicTask(int task_id){
		RunNumTask(task_id);
		GainScoreTask (task_id);
		GainStarTask (task_id);
		RunDistanceTask (task_id);
		WinBossTask (task_id);
	}
	/// <summary>
	/// Same flow as JudgeClassicTaskComplete, limited to task type 4.
	/// </summary>
	public void JudgeCopterComplete(){
		int task_id = GetInstance().GetCompleteNum ();
		if (task_id >= mainTaskList.Count) {
			return;
		}
		JudgeCopterTask (task_id);
        if (mainTaskList[task_id].complete == 1)
        {
            this.hasCompleteMainQuestCallback(task_id);
        }
	}
	private void JudgeCopterTask(int task_id){
		CopterTask (task_id);
	}
	/// <summary>
	/// Same flow for task types 1, 5, 8, 9, 10 and 11.
	/// </summary>
	public void JudgeUIComplete(){
		int task_id = GetInstance().GetCompleteNum ();
		if (task_id >= mainTaskList.Count) {
			return;
		}
		JudgeUITask (task_id);
        if (mainTaskList[task_id].complete == 1)
        {
            this.hasCompleteMainQuestCallback(task_id);
        }
	}
	private void JudgeUITask(int task_id){
		CharacterUpLevelTask (task_id);
		PetUpLevelTask (task_id);
		MallBuyStar (task_id);
		MallBuyDiamond (task_id);
		MallBuyThreeLoveBug (task_id);
		unLockScene (task_id);
	}
	private void RunNumTask(int task_id){
		// With leave == 1, the first check while isStart is true resets the counter once and
		// clears isStart, so progress counts from that point on.
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 0 && DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
            MainTaskData.GetInstance().runNum = 0;
			mainTaskList [task_id].isStart = false;
		}
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 0) {
            // For skip_type 1, the stored run count is copied into finishNum on every check.
            if (DataManager.instance.dataAI.mainTaskList[task_id].mainTaskConfigData.require.skip_type == 1)
            {
                mainTaskList[task_id].finishNum = DataManager.instance.dataAI.m_mainTaskData.runNum;
            }
                // The complete != 2 test keeps a completed task from dropping back to state 1 and
                // being reported to DataEyeSDK again; every checker has the same guard.
                if (DataManager.instance.dataAI.m_mainTaskData.runNum >= DayQuestConfig.GetAll()[task_id].require.num && mainTaskList[task_id].complete != 2)
                {
                
                    SetTaskState (task_id, 1);
                    DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
				}
		}
	}
	private void CharacterUpLevelTask(int task_id){
        // characterList is indexed directly by the config's character_id, and the goal is met once
        // that character's level reaches num.
        if (DayQuestConfig.GetAll()[task_id].require.task_type == 1 && DataManager.instance.dataAI.characterList[DayQuestConfig.GetAll()[task_id].require.character_id].level >= DayQuestConfig.GetAll()[task_id].require.num && mainTaskList[task_id].complete != 2) {
			SetTaskState (task_id, 1);
            DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
		}
	}
	private void GainScoreTask(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 2) {
			if (DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
                MainTaskData.GetInstance().taskAddScore = 0;
				mainTaskList [task_id].isStart = false;
			}
			// some picks the source: 0 compares num with the current game's score and 1 with the
			// total in taskAddScore. For example, num 5000 with some 0 is met when CurrantScore
			// reaches 5000.
			if (DayQuestConfig.GetAll () [task_id].require.some == 0 && DayQuestConfig.GetAll () [task_id].require.num <= (int)Game.GetInstance ().CurrantScore && mainTaskList [task_id].complete != 2) {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
            if (DayQuestConfig.GetAll()[task_id].require.some == 1 && DayQuestConfig.GetAll()[task_id].require.num <= MainTaskData.GetInstance().taskAddScore && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	private void GainStarTask(int task_id){
		// Compares num with the current game's star count, truncated to int.
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 3 && DayQuestConfig.GetAll () [task_id].require.num <= (int)Game.GetInstance ().CurrantStar && mainTaskList [task_id].complete != 2) {
			SetTaskState (task_id, 1);
            DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
		}
	}
	private void CopterTask(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 4) {
			int GuanqiaId = DayQuestConfig.GetAll () [task_id].require.guanqia_num;
            // Without a star record for stage guanqia_num, the task stays unmet.
            if (!DataManager.instance.dataAI.m_missionData.m_dicStarsInfo.ContainsKey(GuanqiaId)) {
				return;
			}
            // Met when the recorded stars for that stage reach num, so num 3 needs a record of 3
            // stars.
            if (DayQuestConfig.GetAll()[task_id].require.num <= DataManager.instance.dataAI.m_missionData.m_dicStarsInfo[GuanqiaId] && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	private void PetUpLevelTask(int task_id){
		// Same level rule as the character task, but petList is indexed by pet_id.
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 5 && DataManager.instance.dataAI.petList [DayQuestConfig.GetAll () [task_id].require.pet_id].level >= DayQuestConfig.GetAll () [task_id].require.num && mainTaskList [task_id].complete != 2) {
			SetTaskState (task_id, 1);
            DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
		}
	}
	private void RunDistanceTask(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 6) {
			if (DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
                MainTaskData.GetInstance().runDist = 0;
				mainTaskList [task_id].isStart = false;
			}
			// some 0 uses the distance of the current game, and some 1 uses the stored runDist
			// total.
			if (DayQuestConfig.GetAll () [task_id].require.some == 0 && DayQuestConfig.GetAll () [task_id].require.num <= (int)Game.GetInstance ().MoveDistance && mainTaskList [task_id].complete != 2) {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
            if (DayQuestConfig.GetAll()[task_id].require.some == 1 && DayQuestConfig.GetAll()[task_id].require.num <= DataManager.instance.dataAI.m_mainTaskData.runDist && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	/// <summary>
	/// The boss task and the three mall tasks below share one shape: an optional reset on leave,
	/// then num is compared with a stored counter.
	/// </summary>
	private void WinBossTask(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 7) {
			if (DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
                MainTaskData.GetInstance().winBossNum = 0;
				mainTaskList [task_id].isStart = false;
			}
            if (DayQuestConfig.GetAll()[task_id].require.num <= DataManager.instance.dataAI.m_mainTaskData.winBossNum && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	
	private void MallBuyStar(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 8) {
			if (DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
                MainTaskData.GetInstance().buyStarNum = 0;
				mainTaskList [task_id].isStart = false;
			}
            if (DayQuestConfig.GetAll()[task_id].require.num <= DataManager.instance.dataAI.m_mainTaskData.buyStarNum && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	private void MallBuyDiamond(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 9) {
			if (DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
                MainTaskData.GetInstance().buyDiamondNum = 0;
				mainTaskList [task_id].isStart = false;
			}
            if (DayQuestConfig.GetAll()[task_id].require.num <= DataManager.instance.dataAI.m_mainTaskData.buyDiamondNum && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	private void MallBuyThreeLoveBug(int task_id){
		if (DayQuestConfig.GetAll () [task_id].require.task_type == 10) {
			if (DayQuestConfig.GetAll () [task_id].require.leave == 1 && mainTaskList [task_id].isStart == true) {
                MainTaskData.GetInstance().buyThreeLoveBug = 0;
				mainTaskList [task_id].isStart = false;
			}
            if (DayQuestConfig.GetAll()[task_id].require.num <= DataManager.instance.dataAI.m_mainTaskData.buyThreeLoveBug && mainTaskList[task_id].complete != 2)
            {
				SetTaskState (task_id, 1);
                DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
			}
		}
	}
	private void unLockScene(int task_id){
        // Met when the unLock flag at the config's map_id is true.
        if (DayQuestConfig.GetAll()[task_id].require.task_type == 11 && DataManager.instance.dataAI.unLock[DayQuestConfig.GetAll()[task_id].require.map_id] && mainTaskList[task_id].complete != 2)
        {
			SetTaskState (task_id, 1);
            DataEyeSDK.instance.TaskComplete(mainTaskList[task_id].mainTaskConfigData.explain);
		}
	}
	/// <summary>
	/// New entries start at 0; the checkers set 1 and MainTaskCompleteCall sets 2.
	/// </summary>
	private void SetTaskState(int n_taskId ,int n_state)
	{
		mainTaskList[n_taskId].complete = n_state;
	}
}
