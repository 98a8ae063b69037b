using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Save / restore through gamedb.dat, and the daily quests judged at the end of a run.
/// Each "start" is what a new launch of the program does up to the save being read.
/// </summary>
public class SaveDataTests : IDisposable
{
	// The value the game's quest table uses for "stars collected today" (DayQuestManager).
	const int QuestTypeStar = 16;

	readonly string persistentDir = GameProcess.NewSaveFolder();

	public void Dispose()
	{
		try { Directory.Delete(persistentDir, true); } catch (IOException) { }
	}

	/// <summary>
	/// A fresh process over the same persistentDataPath: the MainScene objects the end-of-run path uses are
	/// built (SceneControl's Awake loads ConfigGenetic before anything makes DataManager), then
	/// SceneControl.OnStart's first step reads the save.
	/// </summary>
	void StartProgram()
	{
		GameProcess.Restart(persistentDir);
		new GameObject("SceneControl").AddComponent<SceneControl>();
		new GameObject("UIManager").AddComponent<UIManager>();
		new GameObject("DataEyeSDK").AddComponent<DataEyeSDK>();
		GameDataManager.getInstance().Load();
	}

	/// <summary>
	/// An endless run on the first scene ends with this many stars; the result page's
	/// DataManager.OnSaveEndPage does the day-quest part of the end-of-run work.
	/// </summary>
	void EndRun(int stars)
	{
		SceneControl.Instance.CurSceneName = ConfigGenetic.GetInstance().GetSceneNames()[0];
		Game.GetInstance().CurrantStar = stars;
		DataManager.instance.OnSaveEndPage();
	}

	// Every kind of value the profile holds is written (SimpleJson) and read back whole (MiniJSON, DataAI.initData).
	[Fact]
	public void SavedProfileIsReadBackWholeAfterARestart()
	{
		DataAI data = GameProcess.Relaunch(persistentDir);
		data.star = 1234;
		data.name = "玩家_7";
		data.isFirstPay = true;
		data.LerpNum = 42;
		data.ItemGetNum[2] = 5;
		data.unLock = new bool[] { true, false, true };
		data.characterList.Clear();
		data.characterList.Add(new CharacterXmlConfigData { id = 0, level = 2, isLock = true });
		data.m_missionData.SetStarsInfo(3, 2);
		data.m_missionData.SetIsFristReward(3, false);
		data.m_noviceData.SetToolsNovice(PropsState.Resist, false);
		data.m_heartData.m_nHeartCount = 6;
		double lastTicks = data.m_heartData.m_dbLastTicks;
		data.dayQuestTime = DateTime.Now.Date;
		data.m_dayQuestData.cityDist = 321;
		data.m_dayQuestData.shieldDistNum = 2.5f;
		data.m_bIsInfiniteRevive = true;
		DataManager.instance.SaveData();

		// A restart: new singletons read the save file again.
		DataAI loaded = GameProcess.Relaunch(persistentDir);

		Assert.NotSame(data, loaded);
		Assert.True(GameDataManager.getInstance().IsJson);
		Assert.Equal(1, loaded.data_version);
		Assert.Equal(1234, loaded.star);
		Assert.Equal("玩家_7", loaded.name);
		Assert.True(loaded.isFirstPay);
		Assert.Equal(42, loaded.LerpNum);
		Assert.Equal(new int[] { 0, 0, 5, 0, 0, 0 }, loaded.ItemGetNum);
		Assert.Equal(new bool[] { true, false, true }, loaded.unLock);
		CharacterXmlConfigData character = Assert.Single(loaded.characterList);
		Assert.Equal(2, character.level);
		Assert.True(character.isLock);
		Assert.Equal(2, CharacterManager.instance.characterList[0].characterConfigData_Ability.level);
		Assert.Equal(2, loaded.m_missionData.GetStarsInfo(3));
		Assert.False(loaded.m_missionData.GetIsFristReward(3));
		Assert.False(loaded.m_noviceData.GetToolsNovice(PropsState.Resist));
		Assert.True(loaded.m_noviceData.GetToolsNovice(PropsState.Fly));
		Assert.Equal(lastTicks, loaded.m_heartData.m_dbLastTicks);
		// Same-day quest counters are kept, and the load ran through to its last key.
		Assert.Equal(DateTime.Now.Date, loaded.dayQuestTime);
		Assert.Equal(321, loaded.m_dayQuestData.cityDist);
		Assert.Equal(2.5f, loaded.m_dayQuestData.shieldDistNum);
		Assert.True(loaded.m_bIsInfiniteRevive);
	}

	[Fact]
	public void SaveWrittenUnderAnotherDeviceIdIsNotTaken()
	{
		StartProgram();
		DataManager.instance.dataAI.star = 777;
		DataManager.instance.SaveData();
		string path = GameDataManager.getInstance().GetPathFileName();
		XmlSaver xs = new XmlSaver();
		GameData saved = (GameData)xs.DeserializeObject(xs.LoadXML(path), typeof(GameData));
		saved.key = "another-device";
		xs.CreateXML(path, xs.SerializeObject(saved, typeof(GameData)));

		StartProgram();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, GameDataManager.getInstance().gameData.key);
		Assert.Equal(0, DataManager.instance.dataAI.star);
	}

	[Fact]
	public void NewDayDrawsFreshDailyQuestsAtRunEnd()
	{
		StartProgram();
		DataAI dataAI = DataManager.instance.dataAI;
		List<DayQuestXmlConfigData> quests = DayQuestManager.GetInstance().dayQuestList;
		Assert.Equal(6, quests.Count);
		foreach (DayQuestXmlConfigData quest in quests) quest.state = 2;
		dataAI.m_dayQuestData.allStarNum = 5000;
		// The save is left from yesterday.
		dataAI.dayQuestTime = DateTime.Now.Date.AddDays(-1);
		DataManager.instance.SaveData();

		StartProgram();
		dataAI = DataManager.instance.dataAI;
		Assert.Equal(0, dataAI.m_dayQuestData.allStarNum);
		EndRun(10);
		Assert.Equal(DateTime.Now.Date, dataAI.dayQuestTime);
		Assert.Equal(6, dataAI.dayQuestList.Count);
		Assert.DoesNotContain(dataAI.dayQuestList, q => q.state == 2);
		Assert.Equal(10, dataAI.m_dayQuestData.allStarNum);
	}

	[Fact]
	public void StarQuestIsFinishedWhenTodaysRunsReachItsNumber()
	{
		StartProgram();
		DataAI dataAI = DataManager.instance.dataAI;
		Schemas.DayQuestConfigDayQusetAttrDay_quest starQuest = DayQuestConfig.FindByChoiceType(QuestTypeStar)[0];
		DayQuestXmlConfigData today = new DayQuestXmlConfigData();
		today.type_id = QuestTypeStar;
		today.id = starQuest.id;
		dataAI.dayQuestList.Clear();
		dataAI.dayQuestList.Add(today);
		dataAI.dayQuestTime = DateTime.Now.Date;

		EndRun(starQuest.require.num - 1);
		Assert.Equal(0, today.state);
		EndRun(1);
		Assert.Equal(1, today.state);
		Assert.Equal(1, dataAI.m_achievementData.finishDayQuestNum);
		Assert.Equal(1, dataAI.taskFinishedNum);
	}

	// Mistake: the obstacle totals over all runs are read back at the next launch: the fences the careful player
	// jumps in a run, left by the pause menu, and the rolled-under obstacles of earlier runs (no track of the first
	// scene has one), written into the save before the run.
	[Fact]
	public void ObstacleTotalsOfAllRunsAreReadBackAtTheNextLaunch()
	{
		RunDriver.StartRun(persistentDir, () => DataManager.instance.dataAI.crossObscleNum = 4);
		RunDriver.DriveUntil(() => DataManager.instance.dataAI.jumpObscleNum > 0, 3000);
		int jumped = DataManager.instance.dataAI.jumpObscleNum;
		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(2);
		GameProcess.Click("InThePausePanel/PauseBg/MenuBtn");

		DataAI saved = GameProcess.Relaunch(persistentDir);
		Assert.Equal(jumped, saved.jumpObscleNum);
		Assert.Equal(4, saved.crossObscleNum);
	}
}
