using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameProcess;

// The 30-stage mission mode from the hub's mission button, through the game's own panels and run.
public class MissionTests : IDisposable
{
	const string Buttons = "MainMissionPanel/Container/Scroll View/Spr_Item/Spr_CharacterBtn";
	readonly string m_dir = NewSaveFolder();

	public void Dispose()
	{
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static string Top { get { return UIManager.getInstance().GetTopUiName(); } }

	// From the hub's mission button to the map (a few frames after the hub opened, as a player's tap comes).
	static void OpenMap()
	{
		EngineLoop.Run(3);
		Click("CharacterListPanel/Panel1/MissionButton");
		EngineLoop.Step();
	}

	// Map -> stage 0's explanation -> begin, until the player leaves the start road and takes the controls.
	static void BeginStageZero()
	{
		OpenMap();
		Click(Buttons + "/Btn_point_0");
		Click("MissionExplainPanel/Btn_begin");
		RunUntil(() => PlayerControl.Pc != null && Game.GetInstance().FnishStartRoad, 1200);
	}

	static void RunTo(float z)
	{
		RunUntil(() => PlayerControl.Pc.PlayerBody.position.z >= z, 600);
	}

	// Stage 0's layout: 5 stars in the middle lane, a fence at z 70 to jump, 4 stars in the left lane, tall blocks
	// in the middle and right lanes at z 110, 4 stars in the right lane near the end. The route takes the middle
	// lane's stars unless leftFirst, and the right lane's if takeRight; it runs until the result panel opens.
	static void PlayStageZero(bool leftFirst, bool takeRight, Action atFence = null, Action pastBlocks = null)
	{
		if (leftFirst) Input.EnqueueKeyDown(KeyCode.A);
		RunTo(65);
		if (atFence != null) atFence();
		Input.EnqueueKeyDown(KeyCode.W);
		RunTo(80);
		if (!leftFirst) Input.EnqueueKeyDown(KeyCode.A);
		RunTo(140);
		if (pastBlocks != null) pastBlocks();
		if (takeRight)
		{
			Input.EnqueueKeyDown(KeyCode.D);
			EngineLoop.Run(10);
			Input.EnqueueKeyDown(KeyCode.D);
		}
		RunUntil(() => Panel("MissionClearPanel") != null || Panel("MissionFailPanel") != null, 1200);
		EngineLoop.Run(40);
	}

	// Each open stage carries the stars won so far, the stage after a cleared one opens, and a chosen
	// stage opens its explanation.
	[Fact]
	public void MapShowsWonStarsAndAChosenStageOpensItsExplanation()
	{
		StartToHub(m_dir);
		Data.m_missionData.SetStarsInfo(0, 2);
		OpenMap();

		Transform btns = GameObject.Find(Buttons).transform;
		Transform first = btns.Find("Btn_point_0");
		Assert.Equal(new[] { "star0", "star1" }, Enumerable.Range(0, first.childCount).Select(i => first.GetChild(i).name).Where(n => n.StartsWith("star")));
		Assert.NotNull(btns.Find("Btn_point_1/player_goose_1"));
		Assert.True(btns.Find("Btn_point_1").collider.enabled);
		Assert.False(btns.Find("Btn_point_2").collider.enabled);
		Assert.Equal("Btn_point_1", GameObject.Find("eff_zuobiao_A").transform.parent.name);

		Click(Buttons + "/Btn_point_1");

		Assert.Equal("MissionExplainPanel", Top);
		Assert.Equal(1, SceneControl.Instance.GetSelectMissionIndex());
		Assert.Equal("2", Text("MissionExplainPanel/Lab_level"));
	}

	// A stage whose previous stage has no star yet is locked: a tap on it opens nothing.
	[Fact]
	public void ALockedStageIgnoresATap()
	{
		StartToHub(m_dir);
		OpenMap();

		Click(Buttons + "/Btn_point_1");

		Assert.Equal("MainMissionPanel", Top);
		Assert.Null(UIManager.getInstance().GetUIByName("MissionExplainPanel"));
		Assert.Equal(-1, SceneControl.Instance.GetSelectMissionIndex());
	}

	// The explanation shows the 3-star target and the summed first-clear rewards; starting a stage
	// cleared before spends a heart and lays the stage's first section.
	[Fact]
	public void ExplainShowsTargetAndRewardsAndBeginSpendsAHeartAndBuildsTheStage()
	{
		StartToHub(m_dir);
		Data.m_missionData.SetStarsInfo(0, 1);
		OpenMap();
		Click(Buttons + "/Btn_point_0");

		Assert.Equal("收集星星13个", Text("MissionExplainPanel/Spr_target_1/Lab_target"));
		Assert.Equal("1300", Text("MissionExplainPanel/Spr_stars/Lab_count"));
		Assert.Equal("2", Text("MissionExplainPanel/Spr_diamonds/Lab_count"));
		Assert.False(GameObject.Find("MissionExplainPanel").transform.Find("Spr_multiple").gameObject.activeSelf);
		int hearts = Data.m_heartData.GetHeartCount();

		Click("MissionExplainPanel/Btn_begin");
		RunUntil(() => UIManager.getInstance().GetUIByName("MissionProgressPanel") != null, 600);
		EngineLoop.Step();

		Assert.Equal(hearts - 1, Data.m_heartData.GetHeartCount());
		MissionSceneController mission = SceneControl.Instance.m_missionControl;
		Assert.Equal(0, mission.GetCurSectionIndex());
		Assert.Equal(Vector3.zero, SceneControl.Instance.GetSectionFromDic("outviewstraight300").Section.transform.position);
		Assert.True(SceneControl.Instance.GetSectionFromDic("stageobstacle0").Section.transform.Find("item_xingxing") != null);
		Assert.Equal("收集星星", Text("MissionProgressPanel/Progress Bar/Lab_explain"));
		Assert.Equal("0/13", Text("MissionProgressPanel/Progress Bar/Lab_num"));
		Assert.NotNull(PlayerControl.Pc);
	}

	// With no heart left, begin starts nothing: the buy-heart panel passes back to the map and the
	// resource pack is offered.
	[Fact]
	public void BeginWithNoHeartStartsNothingAndOffersHearts()
	{
		StartToHub(m_dir);
		Data.m_heartData.m_nHeartCount = 0;
		OpenMap();
		Click(Buttons + "/Btn_point_0");

		Click("MissionExplainPanel/Btn_begin");
		EngineLoop.Run(30);

		Assert.Null(SceneControl.Instance.m_missionControl);
		Assert.Null(UIManager.getInstance().GetUIByName("MissionExplainPanel"));
		Assert.Null(UIManager.getInstance().GetUIByName("MissionBuyHeartPanel"));
		Assert.True(UIManager.getInstance().GetUIByName("MainMissionPanel").activeSelf);
		Assert.Equal(EnPackageViewType.ResourcePackage, PackageControl.GetInstance().m_enShowType);
		Assert.Equal(0, Data.m_heartData.GetHeartCount());
	}

	// A route that gathers fewer stars than the 1-star mark lights no mark and ends in the fail panel.
	[Fact]
	public void TooFewStarsAtTheEndFailTheStage()
	{
		StartToHub(m_dir);
		BeginStageZero();

		PlayStageZero(true, false);

		Assert.Equal("MissionFailPanel", Top);
		Assert.Equal("1", Text("MissionFailPanel/Lab_level"));
		Assert.Null(Panel("MissionClearPanel"));
		Assert.Equal(0, Data.m_missionData.GetStarsInfo(0));
	}

	// The stage's counter (stars, for stage 0) moves the progress bar against the 1-, 2- and 3-star marks;
	// after the last section the end box is laid, and passing it ends the stage with the stars won. A first clear adds
	// (to the 13 stars picked up in the run) the stars and first-clear rewards of every mark passed, and the stage's
	// stars and spent first-clear reward are saved: the next launch's map shows them and opens the next stage.
	[Fact]
	public void AClearAddsItsRewardsAndSavesTheStars()
	{
		StartToHub(m_dir);
		int star = Data.star, diamond = Data.diamond;
		BeginStageZero();
		Transform bar = GameObject.Find("MissionProgressPanel/Progress Bar").transform;
		PlayStageZero(false, true, () =>
		{
			Assert.Equal("5/13", bar.Find("Lab_num").GetComponent<UILabel>().text);
			Assert.Equal(5f / 13f, bar.GetComponent<UISlider>().value, 3);
			Assert.True(bar.Find("Spr_0/Eff_xingC01").gameObject.activeSelf);
			Assert.False(bar.Find("Spr_1/Eff_xingC01").gameObject.activeSelf);
		}, () =>
		{
			Transform box = SceneControl.Instance.GetSectionFromDic("outviewstraight300").Section.transform.Find("EndMissionBox");
			Assert.Equal(200f, box.position.z, 1);
		});
		Assert.Equal("MissionClearPanel", Top);
		Assert.Null(Panel("MissionProgressPanel"));
		for (int i = 0; i < 3; i++)
			Assert.True(GameObject.Find("MissionClearPanel").transform.Find("Spr_bg/Spr_starBG_" + i).gameObject.activeSelf);
		Assert.Equal("1300", Text("MissionClearPanel/Spr_bg/Spr_content/Spr_reward_star/Lab_count"));
		Assert.Equal("2", Text("MissionClearPanel/Spr_bg/Spr_content/Spr_reward_diamond/Lab_count"));

		Click("MissionClearPanel/Btn_close");
		Assert.Equal("MainMissionPanel", Top);
		Assert.Null(SceneControl.Instance.m_missionControl);

		StartToHub(m_dir);
		Assert.Equal(3, Data.m_missionData.GetStarsInfo(0));
		Assert.False(Data.m_missionData.GetIsFristReward(0));
		Assert.Equal(star + 13 + 1300, Data.star);
		Assert.Equal(diamond + 2, Data.diamond);
		OpenMap();
		Assert.NotNull(GameObject.Find(Buttons + "/Btn_point_0").transform.Find("star2"));
		Assert.True(GameObject.Find(Buttons + "/Btn_point_1").collider.enabled);
	}

	// Clearing a 3-star stage again with 1 star keeps the 3 stars and pays the plain reward (with the 9
	// stars picked up), not the first-clear one.
	[Fact]
	public void AClearWithFewerStarsKeepsTheBestAndPaysThePlainReward()
	{
		StartToHub(m_dir);
		Data.m_missionData.SetStarsInfo(0, 3);
		Data.m_missionData.SetIsFristReward(0, false);
		int star = Data.star;
		BeginStageZero();
		PlayStageZero(false, false);
		Assert.Equal("MissionClearPanel", Top);
		Assert.True(GameObject.Find("MissionClearPanel").transform.Find("Spr_bg/Spr_starBG_0").gameObject.activeSelf);
		Assert.False(GameObject.Find("MissionClearPanel").transform.Find("Spr_bg/Spr_starBG_1").gameObject.activeSelf);

		Click("MissionClearPanel/Btn_close");

		StartToHub(m_dir);
		Assert.Equal(3, Data.m_missionData.GetStarsInfo(0));
		Assert.Equal(star + 9 + 200, Data.star);
	}

	// A crash into the fence ends the stage through the death panel's menu button in the fail panel, which
	// goes back to the map; the stage keeps no star.
	[Fact]
	public void ACrashFailsTheStageAndTheFailPanelGoesBackToTheMap()
	{
		StartToHub(m_dir);
		BeginStageZero();
		RunUntil(() => Panel("PlayerDeathPanel") != null && Panel("PlayerDeathPanel").activeSelf, 900);
		EngineLoop.Run(3);

		Click("PlayerDeathPanel/PauseBg/MenuBtn");
		Assert.Equal("MissionFailPanel", Top);

		Click("MissionFailPanel/Btn_again");
		Assert.Equal("MainMissionPanel", Top);
		Assert.Null(Panel("MissionFailPanel"));
		Assert.Null(SceneControl.Instance.m_missionControl);
		Assert.Equal(0, Data.m_missionData.GetStarsInfo(0));
		Assert.False(GameObject.Find(Buttons + "/Btn_point_1").collider.enabled);
	}

	// From begin to the result panel: the careful player (RunDriver) jumps the fences and rolls under the bars; dodge
	// false runs straight on.
	static void PlayStage(bool dodge = true)
	{
		Click("MissionExplainPanel/Btn_begin");
		RunUntil(() => PlayerControl.Pc != null && Game.GetInstance().FnishStartRoad, 1200);
		RunDriver.DriveUntil(() => Panel("MissionClearPanel") != null || Panel("MissionFailPanel") != null, 1500, dodge);
		EngineLoop.Run(40);
	}

	// On the stages' own layouts: stage 2's fences give its 6 jumps to a player who jumps them, the win opens
	// stage 3 on the map, and stage 3's bars give its 6 rolls to a player who rolls under them.
	[Fact]
	public void StageTwoIsWonByJumpsAndOpensStageThreeWonByRolls()
	{
		StartToHub(m_dir);
		Data.m_missionData.SetStarsInfo(0, 1); // stage 1 won before
		OpenMap();
		Click(Buttons + "/Btn_point_1");
		PlayStage();
		Assert.Equal("MissionClearPanel", Top);
		Assert.True(SceneControl.Instance.m_missionControl.GetMissionValueByType(EnMissionType.JumpObstacle) >= 6);
		Assert.True(GameObject.Find("MissionClearPanel").transform.Find("Spr_bg/Spr_starBG_2").gameObject.activeSelf);

		Click("MissionClearPanel/Btn_close");
		Assert.True(GameObject.Find(Buttons + "/Btn_point_2").collider.enabled);
		Click(Buttons + "/Btn_point_2");
		PlayStage();
		Assert.Equal("MissionClearPanel", Top);
		Assert.True(SceneControl.Instance.m_missionControl.GetMissionValueByType(EnMissionType.RollObstacle) >= 6);
		Assert.Equal(3, Data.m_missionData.GetStarsInfo(2));
	}

	// A dinosaur counts each obstacle it throws aside: on stage 11 a player who takes its dinosaur prop and runs
	// straight on through the fences after it wins all 3 stars.
	[Fact]
	public void TheDinosaurThrowingFencesAsideWinsStageEleven()
	{
		StartToHub(m_dir);
		for (int i = 0; i < 10; i++) Data.m_missionData.SetStarsInfo(i, 1); // stages 1 to 10 won before
		DataManager.instance.SetToolsNovice(PropsState.SurperMan, false); // the dinosaur's tip seen before
		OpenMap();
		Click(Buttons + "/Btn_point_10");
		PlayStage(false);
		Assert.True(SceneControl.Instance.m_missionControl.GetMissionValueByType(EnMissionType.DinosaurHit) >= 3);
		Assert.Equal(3, Data.m_missionData.GetStarsInfo(10));
	}
}
