using System;
using System.IO;
using UnityEngine;
using Xunit;

// The endless run from the hub's start button to the result screen, through the game's own
// code, driven by frames and the Input queue (keys W/S/A/D, swipes).
public class RunTests : IDisposable
{
	readonly string m_dir = GameProcess.NewSaveFolder();

	public void Dispose()
	{
		Time.timeScale = 1f;
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static DataAI Data { get { return DataManager.instance.dataAI; } }

	static Game Run { get { return Game.GetInstance(); } }

	static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	static bool Open(string panel) { return UIManager.getInstance().isPanelActive(panel); }

	// The start button spends a heart (and reports the day's quests as begun), loads the scene's sections
	// (from the layout binaries), places the player on the start road. The next launch shows 5 hearts and the heart
	// panel counting down from 10:00 by the clock.
	[Fact]
	public void StartButtonSpendsAHeartLoadsTheTrackAndPlacesThePlayer()
	{
		RunDriver.StartRun(m_dir, () => DCRecord.Calls.Clear());
		Assert.Equal(5, Data.m_heartData.GetHeartCount());
		Assert.Equal(Data.dayQuestList.Count, DCRecord.Calls.FindAll(c => c.StartsWith("DCTask.begin(")).Count);
		Assert.Equal(1, Data.all_runNum);
		Assert.True(Open("MainScenePanel"));
		Assert.Equal("Out", SceneControl.Instance.CurSceneName);
		Assert.NotNull(GameObject.Find("outstart/ReadyRoad"));
		Assert.NotNull(GameObject.Find("outviewfork").transform.Find("turn_fork/left/p3"));
		Assert.NotNull(GameObject.Find("outobstacle000").transform.Find("block_low"));
		Assert.NotNull(GameObject.Find("playerRigid/playerBody/CameraAnchor"));
		Assert.Equal(-39.5f, PlayerControl.Pc.Player.position.z, 1);
		Assert.Null(SceneControl.Instance.curView);
		RunDriver.DriveUntil(() => SceneControl.Instance.curView != null, 600);
		Assert.StartsWith("outviewstraight30", SceneControl.Instance.curView.Section.name);
		DataManager.instance.SaveData();    // as the run's end does

		GameProcess.ToHub(m_dir);
		Assert.Equal(5, Data.m_heartData.GetHeartCount());
		Assert.Equal("5", Label("CharacterListPanel/MoneyPanel/TopLeftSprite0/MoneyEnergy"));
		Assert.Equal("10:00", Label("HeartPanel/Spr_timeBg/Lab_time"));
		System.Threading.Thread.Sleep(1100);
		EngineLoop.Run(31);
		Assert.Matches("^09:5[89]$", Label("HeartPanel/Spr_timeBg/Lab_time"));    // whole seconds of the clock
	}

	// Mistake: with no heart left the start button opens the heart offer and starts nothing.
	[Fact]
	public void NoHeartLeftStartsNoRun()
	{
		GameProcess.StartToHub(m_dir);
		EngineLoop.Run(3);
		Data.m_missionData.SetStarsInfo(0, 1);
		CharacterListPanel.instance.SetJingDianBtnStage();
		while (Data.m_heartData.GetHeartCount() > 0) Data.m_heartData.UseOneHeart();
		GameProcess.Click("CharacterListPanel/Panel1/NextButton");
		GameProcess.Click("CharacterListPanel/Panel2/btn/StartButton");
		EngineLoop.Run(60);
		Assert.Null(PlayerControl.Pc);
		Assert.Equal(0, Data.all_runNum);
		Assert.True(Open("CharacterListPanel"));
	}

	// Keys and swipes move between lanes, jump and roll once the start road is behind.
	[Fact]
	public void KeysAndSwipesChangeLanesJumpAndRoll()
	{
		RunDriver.StartRun(m_dir);
		// mistake: on the start road the controls are still locked
		Input.EnqueueKeyDown(KeyCode.A);
		EngineLoop.Run(10);
		Assert.Equal(0f, PlayerControl.Pc.RelativeAxis);
		GameProcess.RunUntil(() => Run.FnishStartRoad, 600);
		Input.EnqueueKeyDown(KeyCode.A);
		EngineLoop.Run(15);
		Assert.Equal(-1f, PlayerControl.Pc.PlayerBody.localPosition.x, 2);
		Input.EnqueueSwipe(new Vector2(100, 300), new Vector2(300, 300));
		EngineLoop.Run(15);
		Assert.Equal(0f, PlayerControl.Pc.PlayerBody.localPosition.x, 2);
		Input.EnqueueKeyDown(KeyCode.W);
		EngineLoop.Run(8);
		Assert.Equal(SpecialColState.OverHead, Run.ColState);
		Assert.True(PlayerControl.Pc.PlayerBody.position.y > 1f);
		GameProcess.RunUntil(() => Run.ColState == SpecialColState.Ground, 60);
		Input.EnqueueKeyDown(KeyCode.S);
		EngineLoop.Step();
		Assert.True(PlayerControl.Pc.PlayerBody.GetComponent<Animation>().IsPlaying("roll_1"));
	}

	// Stars and candies on the track; the HUD shows stars, score and multiplier. Candies fill the candy bar, not the stars.
	[Fact]
	public void StarsAndCandiesShowOnTheHud()
	{
		RunDriver.StartRun(m_dir);
		RunDriver.DriveUntil(() => Label("MainScenePanel/candyBg/sum_lab/now_lab") == "2", 900);
		Assert.Equal(5f, Run.CurrantStar);
		Assert.Equal("5", Label("MainScenePanel/StarBg/StarLabel"));
		Assert.Equal(Run.CurrantScore.ToString("f0"), Label("MainScenePanel/ScoreLabel"));
		Assert.True(Run.CurrantScore > 0f);
		Assert.Equal((Run.FixedNaeDb + Run.CasualNaeDb + Run.FixedNaeDbUp_n + Run.FixedPetDbUp_n).ToString(), Label("MainScenePanel/ScoreMultiBg/NaeDbLabel"));
	}

	// Running into the low fence costs the only life; the death panel comes 3 s later.
	[Fact]
	public void AnObstacleHitKillsAndOpensTheDeathPanel()
	{
		RunDriver.StartRun(m_dir);
		RunDriver.DriveUntil(() => Run.playerState == PlayerState.Death, 1200, false);
		Assert.Equal(0, Run.m_nHp);
		Assert.False(GameObject.Find("MainScenePanel/Spr_hpBar/Spr_hp0") != null && GameObject.Find("MainScenePanel/Spr_hpBar/Spr_hp0").activeInHierarchy);
		EngineLoop.Run(80);
		Assert.False(Open("PlayerDeathPanel"));
		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 20);
	}

	// The run from the start button: a jump, stars, a turn, then an obstacle hit; the result screen shows what was saved.
	[Fact]
	public void ARunEndsOnTheResultScreenWithItsTotalsSaved()
	{
		RunDriver.StartRun(m_dir);
		int starsBefore = Data.star;
		bool jumped = false;
		RunDriver.DriveUntil(() =>
		{
			jumped |= Run.ColState == SpecialColState.OverHead;
			return jumped && Run.CurrantStar > 0 && Run.moveAxis != MoveAxis.Forword && PlayerControl.Pc.GetPlayerCurveState() == PlayerControl.CurveState.None;
		}, 3000);
		RunDriver.DriveUntil(() => Run.playerState == PlayerState.Death, 1500, false);
		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 120);
		EngineLoop.Step();
		int score = (int)Run.CurrantScore, stars = (int)Run.CurrantStar, dist = (int)Run.MoveDistance;
		GameProcess.Click("PlayerDeathPanel/PauseBg/MenuBtn");
		Assert.True(Open("ClearPagePanel"));
		EngineLoop.Step();
		Assert.Equal(score.ToString(), Label("CurrentPoint"));
		Assert.Equal(stars.ToString("n0"), Label("GetStarLabel"));
		Assert.Equal(Run.MoveDistance.ToString("f0") + "米", Label("RunLabel"));
		Assert.Null(PlayerControl.Pc);

		GameProcess.StartToHub(m_dir);
		Assert.Equal(score, Data.score);
		Assert.Equal(score, Data.topScore);
		Assert.Equal(score, Data.all_Score);
		Assert.Equal(starsBefore + stars, Data.star);
		Assert.Equal(dist, Data.m_achievementData.achieveOutDist);
		Assert.Equal(dist, Data.m_dayQuestData.outDist);
		Assert.Equal(dist, Data.m_mainTaskData.runDist);
		Assert.Equal(1, Data.m_mainTaskData.runNum);
	}

	// Mistake: a shorter run after a better one saves its score but leaves the top score.
	[Fact]
	public void AWorseRunKeepsTheTopScore()
	{
		RunDriver.StartRun(m_dir);
		Data.topScore = 1000000;
		RunDriver.DriveUntil(() => Run.playerState == PlayerState.Death, 1200, false);
		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 120);
		EngineLoop.Step();
		Assert.Contains("离新纪录还差", Label("PlayerDeathPanel/PauseBg/FromNewRecordLabel"));
		int score = (int)Run.CurrantScore;
		GameProcess.Click("PlayerDeathPanel/PauseBg/MenuBtn");
		GameProcess.StartToHub(m_dir);
		Assert.Equal(score, Data.score);
		Assert.Equal(1000000, Data.topScore);
	}

	// Mistakes: "once more" on the result page opens the start view and counts no run of its own (the run
	// started from there counts one); the main button goes back to the hub, where the back key opens the exit dialog.
	[Fact]
	public void ResultPageRestartCountsOneRunAndMainGoesBackToTheHub()
	{
		void ToResultPage()
		{
			RunDriver.DriveUntil(() => Run.playerState == PlayerState.Death, 1500, false);
			GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 120);
			EngineLoop.Step();
			GameProcess.Click("PlayerDeathPanel/PauseBg/MenuBtn");
		}
		RunDriver.StartRun(m_dir);
		ToResultPage();
		GameProcess.Click("ClearPagePanel/ButtonSprite/Button_ReStart");
		Assert.Equal(1, Data.all_runNum);
		GameProcess.Click("CharacterListPanel/Panel2/btn/StartButton");
		GameProcess.RunUntil(() => PlayerControl.Pc != null && PlayerControl.Pc.IsUpdate, 3000);
		Assert.Equal(2, Data.all_runNum);
		ToResultPage();
		GameProcess.Click("ClearPagePanel/ButtonSprite/Button_Main");
		Assert.False(Open("ClearPagePanel"));
		Assert.True(GameProcess.Shown("CharacterListPanel/Panel1/NextButton"));
		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(2);
		Assert.True(Open("ExitGamePanel"));
	}
}
