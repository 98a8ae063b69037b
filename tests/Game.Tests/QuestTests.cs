using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameProcess;

/// <summary>
/// Daily quests, the main quest line, achievements, the NE multiplier level: each from the hub's own
/// buttons, with the end of a run counted as the result page does it (DataManager.OnSaveEndPage, then OnSaveEndGameData).
/// </summary>
public class QuestTests : IDisposable
{
	const string Container = "UI Root/Camera/Container/";
	const string HubQuestButton = Container + "CharacterListPanel/MoneyPanel/Sprite/QuestButton";
	const string HubBookButton = Container + "CharacterListPanel/Panel1/BookButton";

	readonly string folder = NewSaveFolder();

	public void Dispose()
	{
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	// An endless run on the first scene (its start resets Game's counters as PlayerControl's does) ends with what
	// the run added on Game; then the result page's end-of-run work.
	static void EndRun(Action<Game> run)
	{
		SceneControl.Instance.CurSceneName = ConfigGenetic.GetInstance().GetSceneNames()[0];
		Game.GetInstance().InitDataOnlyOne();
		run(Game.GetInstance());
		DataManager.instance.OnSaveEndPage();
		DataManager.instance.OnSaveEndGameData();
	}

	// A list row or bar fills its labels in its Start, a frame or a few after the panel opens.
	static void WaitForText(string path)
	{
		RunUntil(() => GameObject.Find(path) != null && Text(path) != "", 10);
	}

	// TaskPanel lists today's six quests; a run that reaches the distance, Naer, score and star goals finishes
	// those quests (at least two of the six are of these types, at least two are not). A finished one is claimed
	// for its reward and saved; an unfinished one shows no claim button.
	[Fact]
	public void DailyQuestFinishedByARunIsClaimedOnceFromTaskPanel()
	{
		ToHub(folder);
		int[] runTypes = { 3, 12, 15, 16 };
		EndRun(g => { g.AddMoveDistance(3000); g.AddCasualNae(20); g.AddCurrantScore(20000); g.CurrantStar = 1000; });
		List<DayQuestXmlConfigData> quests = Data.dayQuestList;
		Assert.Equal(6, quests.Count);
		Assert.All(quests, q => Assert.Equal(runTypes.Contains(q.type_id) ? 1 : 0, q.state));

		Click(HubQuestButton);
		string items = Container + "TaskPanel/TaskContent/ScrollView/ScrollGrid/TaskItem";
		WaitForText(items + "5/TaskSprite/LabTitle");
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal(quests[i].xmlConfigData.name, Text(items + i + "/TaskSprite/LabTitle"));
			Assert.Equal(quests[i].state == 1, GameObject.Find(items + i + "/TaskSprite/BtnGet") != null);
		}
		Assert.Equal(quests.Count(q => q.state == 1).ToString(), Text(Container + "TaskPanel/TaskContent/LabPerc"));

		int done = quests.FindIndex(q => q.state == 1);
		int open = quests.FindIndex(q => q.state == 0);
		int[] rewards = { 2000, 3000, 1, 2, 2, 5 };
		DataAI dataAI = Data;
		int star = dataAI.star, diamond = dataAI.diamond, ne = dataAI.NE;
		Click(items + done + "/TaskSprite/BtnGet");
		Assert.Null(GameObject.Find(items + done + "/TaskSprite/BtnGet"));
		Assert.Null(GameObject.Find(items + open + "/TaskSprite/BtnGet"));

		DataAI saved = Relaunch(folder);
		Assert.Equal(2, saved.dayQuestList[done].state);
		Assert.Equal(0, saved.dayQuestList[open].state);
		Assert.Equal(star + (done < 2 ? rewards[done] : 0), saved.star);
		Assert.Equal(diamond + (done >= 2 && done < 5 ? rewards[done] : 0), saved.diamond);
		Assert.Equal(ne + (done == 5 ? rewards[done] : 0), saved.NE);
	}

	// Three runs started (CharacterListPanel counts them) and one ended: the first main task is complete. The hub's
	// book button shows it, Get pays its stars and saves, and the panel goes on to the next task, which, not yet
	// reached, can't be claimed: only Go shows, and Go opens the screen its skip_type names. Closing after the first
	// task brings the one-time gift: three free revives and character 1.
	[Fact]
	public void MainTaskIsClaimedFromTheBookButtonThenTheGiftAndGoForward()
	{
		ToHub(folder);
		DataAI dataAI = Data;
		dataAI.m_mainTaskData.runNum = 3;
		EndRun(g => { });
		Assert.Equal(1, dataAI.mainTaskList[0].complete);
		Assert.NotNull(GameObject.Find(HubBookButton + "/questTips_spr"));

		string bg = Container + "MainQuestPanel/bg/";
		Click(HubBookButton);
		Assert.Equal(DayQuestConfig.FindById(0).explain, Text(bg + "dec_lab"));
		Assert.Equal("3/3", Text(bg + "progress/Thumb/Label"));
		Assert.Equal("500", Text(bg + "reward_spr/star_spr/Label"));
		Assert.Null(GameObject.Find(bg + "go_btn"));
		int star = dataAI.star, relive = dataAI.m_nFreeRelive;

		Click(bg + "get_btn");
		Assert.NotNull(GameObject.Find(Container + "QuestGiftPanel"));
		Assert.Equal(star + 500, dataAI.star);
		Assert.Equal(DayQuestConfig.FindById(1).explain, Text(bg + "dec_lab"));
		Assert.Equal("2", Text(bg + "reward_spr/diamond_spr/Label"));
		Assert.Null(GameObject.Find(bg + "get_btn"));

		Click(bg + "close_btn");
		Click(Container + "GiftPanel/wid_con/Btn_Get");
		Assert.Null(GameObject.Find(Container + "GiftPanel"));
		Assert.True(dataAI.m_bIsGetGift);
		Assert.Equal(relive + 3, dataAI.m_nFreeRelive);
		Assert.Equal(0, CharacterManager.instance.characterList[1].level);

		Click(HubBookButton);
		Click(bg + "go_btn");
		Assert.Null(GameObject.Find(Container + "MainQuestPanel"));
		Assert.Null(GameObject.Find(Container + "GiftPanel"));
		Assert.NotNull(GameObject.Find(Container + "MainMissionPanel"));

		DataAI saved = Relaunch(folder);
		Assert.Equal(2, saved.mainTaskList[0].complete);
		Assert.Equal(0, saved.mainTaskList[1].complete);
		Assert.Equal(star + 500, saved.star);
	}

	// A run that hits 50 Naer finishes the Naer achievement. The TaskPanel's tab opens AchievementPanel with it first
	// (claimable before in progress); claiming adds its award diamonds and saves, and its button goes, so a second
	// tap has nothing to pay. Opened again, the list puts the claimed one last.
	[Fact]
	public void AchievementFinishedByARunIsClaimedOnceFromTheTaskPanelTab()
	{
		ToHub(folder);
		EndRun(g => g.AddCasualNae(50));
		List<AchieveXmlConfigData> achieves = Data.achieveList;
		Assert.Equal(1, achieves[0].state);
		Assert.Equal(1, achieves.Count(a => a.state != 0));

		string tabs = Container + "AchievementPanel/UIViewBox/SprBrid/";
		string items = Container + "AchievementPanel/AchievementContent/ScrollView/ScrollGrid/AchievementItem";
		Click(HubQuestButton);
		Click(Container + "TaskPanel/UIViewBox/SprBrid/AchieButton");
		WaitForText(items + "9/AchievementSprite/LabTitle");
		Assert.Equal(AchieveConfig.getAll()[0].explain, Text(items + "0/AchievementSprite/LabExp"));
		Assert.NotNull(GameObject.Find(items + "0/AchievementSprite/BtnGet"));
		Assert.Null(GameObject.Find(items + "1/AchievementSprite/BtnGet"));
		Assert.Equal("0/" + AchieveConfig.getAll()[1].require.num, Text(items + "1/AchievementSprite/Progress/Thumb/Label"));
		Assert.Equal("1", Text(Container + "AchievementPanel/AchievementContent/LabPerc"));
		int diamond = Data.diamond;

		Click(items + "0/AchievementSprite/BtnGet");
		Assert.Null(GameObject.Find(items + "0/AchievementSprite/BtnGet"));
		Assert.Equal(diamond + AchieveConfig.getAll()[0].award, Data.diamond);
		Assert.Equal(2, achieves[0].state);

		Click(tabs + "TaskButton");
		Click(Container + "TaskPanel/UIViewBox/SprBrid/AchieButton");
		WaitForText(items + "9/AchievementSprite/LabTitle");
		Assert.Equal(AchieveConfig.getAll()[0].explain, Text(items + "9/AchievementSprite/LabExp"));
		Assert.Equal(AchieveConfig.getAll()[1].explain, Text(items + "0/AchievementSprite/LabTitle"));

		DataAI saved = Relaunch(folder);
		Assert.Equal(2, saved.achieveList[0].state);
		Assert.Equal(diamond + AchieveConfig.getAll()[0].award, saved.diamond);
	}

	// NE earned so far moves the multiplier level through FixedNeConfig's tiers at the end of a run: 14 NE is past
	// the tier of 5 and short of the one of 15, so the level is 2, not 3. TaskContent's bar shows it, it is saved, and
	// the next run's start takes it as Game.FixedNaeDb, with the Naer points of its character's add_DB tier.
	[Fact]
	public void NaerEarnedRaisesTheMultiplierLevelShownByTheBarAndUsedByTheNextRun()
	{
		ToHub(folder);
		DataAI dataAI = Data;
		Assert.Equal(1, dataAI.NE_DB);
		dataAI.NE = 14;
		EndRun(g => { });
		Assert.Equal(2, dataAI.NE_DB);

		string bar = Container + "TaskPanel/TaskContent/SprOther/";
		Click(HubQuestButton);
		WaitForText(bar + "SprCurLv/LabCurLv");
		Assert.Equal("×2", Text(bar + "SprCurLv/LabCurLv"));
		Assert.Equal("×3", Text(bar + "SprNextLv/LabNextLv"));
		RunUntil(() => GameObject.Find(bar + "BarExp").GetComponent<UISlider>().value > 0.5f, 120);

		Game.GetInstance().InitDataOnlyOne();
		Assert.Equal(2, Game.GetInstance().FixedNaeDb);
		// A character's add_DB starts the run with that TempNe tier's Naer points.
		CharacterManager.instance.upLevel(6, 0);
		CharacterManager.instance.nowID = 6;
		Game.GetInstance().InitPlayerAbility();
		int tier = CharacterManager.instance.CharacterData.characterConfigData_Ability.add_DB;
		Assert.True(tier > 0);
		Assert.Equal(TempNeManager.instance.attrList[tier].total, Game.GetInstance().TempAddNae);
		Assert.Equal(2, Relaunch(folder).NE_DB);
	}

	// The reward popup that Get opens over the quest book closes by its own button, leaving the book open.
	[Fact]
	public void MainTaskRewardPopupClosesByItsButton()
	{
		ToHub(folder);
		Data.m_mainTaskData.runNum = 3; // three runs started, in the save
		EndRun(g => { });
		Click(HubBookButton);
		Click(Container + "MainQuestPanel/bg/get_btn");
		Assert.Equal("QuestGiftPanel", UIManager.getInstance().GetTopUiName());

		Click(Container + "QuestGiftPanel/wid_con/Btn_Get");
		Assert.False(Shown(Container + "QuestGiftPanel"));
		Assert.Equal("MainQuestPanel", UIManager.getInstance().GetTopUiName());
	}

	// Claiming the last main task pays it and leaves it shown as claimed (full bar, neither Get nor Go); with no task
	// left the hub's book button goes.
	[Fact]
	public void LastMainTaskClaimedStaysShownAsClaimedAndTheBookButtonGoes()
	{
		// In the save: every main task claimed but the last, which is reached.
		ToHub(folder);
		List<MainTaskXmlConfigData> tasks = Data.mainTaskList;
		tasks.ForEach(t => t.complete = 2);
		tasks[5].complete = 1;
		DataManager.instance.SaveData();
		ToHub(folder);
		int hearts = Data.m_heartData.GetHeartCount();

		string bg = Container + "MainQuestPanel/bg/";
		Click(HubBookButton);
		Click(bg + "get_btn");
		Assert.Equal(hearts + 2, Data.m_heartData.GetHeartCount());
		Assert.Equal(DayQuestConfig.FindById(5).explain, Text(bg + "dec_lab"));
		Assert.Equal("1/1", Text(bg + "progress/Thumb/Label"));
		Assert.Null(GameObject.Find(bg + "get_btn"));
		Assert.Null(GameObject.Find(bg + "go_btn"));
		Assert.Null(GameObject.Find(HubBookButton));
		Assert.Equal(2, Relaunch(folder).mainTaskList[5].complete);
	}
}
