using System;
using System.IO;
using UnityEngine;
using Xunit;

// What a run offers beside the running itself, each from the hub's start button
// through the game's own code, driven by frames, clicks and the Input queue.
public class RunExtrasTests : IDisposable
{
	readonly string m_dir = GameProcess.NewSaveFolder();

	public void Dispose()
	{
		Time.timeScale = 1f;
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static DataAI Data { get { return DataManager.instance.dataAI; } }

	static bool Open(string panel) { return UIManager.getInstance().isPanelActive(panel); }

	static string Label(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	static Game Run { get { return Game.GetInstance(); } }

	static bool PayCalled() { return AndroidJavaObject.Calls.Exists(c => c.Method == "MobilePay"); }

	// A score board owned before the run is offered on the start road; using it adds 5 to the multiplier on the
	// HUD and is spent for good. An item the player has none of is not offered at all.
	[Fact]
	public void PreRunBoardRaisesTheMultiplierAndIsSpent()
	{
		RunDriver.StartRun(m_dir, () => Data.toolAutoList[1] = 1);
		Assert.True(Open("StartUseItemsPanel"));
		Assert.Equal("1", Label("StartUseItemsPanel/item1/count_lab"));
		Assert.Null(GameObject.Find("StartUseItemsPanel/item2"));
		int multiplier = int.Parse(Label("MainScenePanel/ScoreMultiBg/NaeDbLabel"));

		GameProcess.Click("StartUseItemsPanel/item1");

		Assert.True(Run.isUseBroad_b);
		Assert.Equal((multiplier + 5).ToString(), Label("MainScenePanel/ScoreMultiBg/NaeDbLabel"));
		Assert.Null(GameObject.Find("StartUseItemsPanel/item1"));
		GameProcess.StartToHub(m_dir);
		Assert.Equal(0, Data.toolAutoList[1]);
		Assert.Equal(1, Data.usedAutoList[1]);
	}

	// The HUD's shield button spends an owned shield; with none left the press freezes the run and opens the
	// buy panel, which refuses 3 shields for 3000 stars the player hasn't got and closes without spending anything.
	// Under the shield, running into obstacles costs no life.
	[Fact]
	public void HudShieldIsSpentThenTheBuyPanelRefusesWhatTheStarsDontCover()
	{
		RunDriver.StartRun(m_dir, () => { Data.m_nPropShieldCount = 1; Data.star = 100; });
		GameProcess.RunUntil(() => Open("PropPanel") && Run.FnishStartRoad, 400);

		GameProcess.Click("PropPanel/wid_btns/Btn_shield");
		Assert.Equal(PropsState.Resist, Run.propsState);
		Assert.Equal(0, Data.m_nPropShieldCount);
		Assert.Equal("0", Label("PropPanel/wid_btns/Btn_shield/Spr_num/Lab_num"));

		GameProcess.Click("PropPanel/wid_btns/Btn_shield");
		Assert.True(Open("PropBuyPanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("X3000", Label("PropBuyPanel/wid_bg/Spr_num/Lab_money"));
		Assert.NotNull(GameObject.Find("PropBuyPanel/Lab_noMoney"));
		GameProcess.Click("PropBuyPanel/Btn_buy");
		Assert.True(Open("PropBuyPanel"));
		GameProcess.Click("PropBuyPanel/Btn_close");
		Assert.False(Open("PropBuyPanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(100, Data.star);
		Assert.Equal(0, Data.m_nPropShieldCount);

		// Under the shield a hit costs no life.
		RunDriver.DriveUntil(() => Run.propsState != PropsState.Resist, 900, false);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.Equal(1, Run.m_nHp);
	}

	static float Z { get { return PlayerControl.Pc.PlayerBody.position.z; } }

	// Plays the first obstacle section up to its prop spot (z 150, middle lane): jump the low block, dodge the high
	// ones in the left lane, come back to the middle.
	static void PlayToThePropSpot()
	{
		GameProcess.RunUntil(() => Z > 67.8f, 600);
		Input.EnqueueKeyDown(KeyCode.W);
		GameProcess.RunUntil(() => Z > 95, 300);
		Input.EnqueueKeyDown(KeyCode.A);
		GameProcess.RunUntil(() => Z > 116, 300);
		Input.EnqueueKeyDown(KeyCode.D);
	}

	// A prop on the track, touched for the first time, freezes the run on its tip; continue starts it with its
	// mount or effect, clears its first-use flag and counts the pickup.
	[Fact]
	public void TrackPropShowsItsFirstTipThenStarts()
	{
		RunDriver.StartRun(m_dir);
		PlayToThePropSpot();
		GameProcess.RunUntil(() => Time.timeScale == 0f, 300);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.True(GuidePanel.GetInstance().gameObject.activeInHierarchy);
		Assert.Equal(PropsState.None, Run.propsState);

		Assert.True(GameObject.Find("GuidePanel/Lab_tips") != null && Label("GuidePanel/Lab_tips") != "");

		GameProcess.Click("GuidePanel/Btn_continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(PropsState.None, Run.propsState);
		Assert.False(Data.m_noviceData.GetToolsNovice(Run.propsState));
		Assert.Equal(1, System.Linq.Enumerable.Sum(Data.ItemGetNum));
	}

	// A crash opens the death panel; a saved free revive is spent first and the run goes on with one heart and
	// no pay call. The next crash has no free revive left: the revive asks billing, which answers unpaid, so the
	// player stays dead and the menu button ends the run on the result screen.
	[Fact]
	public void FreeReviveFirstThenAnUnpaidReviveEndsTheRun()
	{
		RunDriver.StartRun(m_dir, () =>
		{
			Data.m_nFreeRelive = 1;
			foreach (PropsState prop in new[] { PropsState.Fly, PropsState.Resist, PropsState.Attack, PropsState.SurperMan, PropsState.AbsorbStars, PropsState.DoubleStars })
				DataManager.instance.SetToolsNovice(prop, false);
		});
		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 900);
		EngineLoop.Run(2);
		Assert.Equal(PlayerState.Death, Run.playerState);

		GameProcess.Click("PlayerDeathPanel/PauseBg/ResureBtn");
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.Equal(0, Data.m_nFreeRelive);
		Assert.Equal(1, Data.resurrectionNum);
		Assert.Equal(1, Run.m_nHp);
		Assert.True(Open("MainScenePanel"));
		Assert.False(Open("PlayerDeathPanel"));
		Assert.False(PayCalled());

		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 3000);
		EngineLoop.Run(2);
		GameProcess.Click("PlayerDeathPanel/PauseBg/ResureBtn");
		EngineLoop.Run(30);
		Assert.True(PayCalled());
		Assert.Equal(PlayerState.Death, Run.playerState);
		Assert.Equal(1, Data.resurrectionNum);
		GameProcess.Click("PlayerDeathPanel/PauseBg/MenuBtn");
		Assert.True(Open("ClearPagePanel"));
	}

	// The HUD's pause button freezes the run; the Android back key pressed while paused changes nothing; continue
	// runs the 3-2-1 countdown (the back key is ignored during it) and the run goes on.
	[Fact]
	public void PauseThenBackKeyWhilePausedThenCountdownResumes()
	{
		RunDriver.StartRun(m_dir);
		EngineLoop.Run(30);
		GameProcess.Click("MainScenePanel/PauseBtn");
		Assert.True(Open("InThePausePanel"));
		Assert.False(Open("MainScenePanel"));
		Assert.Equal(0f, Time.timeScale);
		float dist = Run.MoveDistance;

		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(5);
		Assert.True(Open("InThePausePanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(dist, Run.MoveDistance);

		GameProcess.Click("InThePausePanel/PauseBg/ContinueBtn");
		Assert.True(Open("TimerPanel"));
		Assert.False(Open("InThePausePanel"));
		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(5);
		Assert.False(Open("InThePausePanel"));
		GameProcess.RunUntil(() => !Open("TimerPanel"), 150);
		Assert.True(Open("MainScenePanel"));
		Assert.Equal(1f, Time.timeScale);
		EngineLoop.Run(10);
		Assert.True(Run.MoveDistance > dist);
	}

	// The Android back key pauses a run; the pause panel's menu button saves the run and goes back to the hub.
	[Fact]
	public void BackKeyPausesAndMenuGoesBackToTheHubWithTheRunSaved()
	{
		RunDriver.StartRun(m_dir);
		EngineLoop.Run(30);
		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(2);
		Assert.True(Open("InThePausePanel"));
		Assert.Equal(0f, Time.timeScale);

		GameProcess.Click("InThePausePanel/PauseBg/MenuBtn");
		Assert.False(Open("InThePausePanel"));
		Assert.True(Open("CharacterListPanel"));
		Assert.Equal(1f, Time.timeScale);
		GameProcess.StartToHub(m_dir);
		Assert.Equal(1, Data.all_runNum);
	}

	// The second straight's layout (outobstacle004) has speed strips across the road; running over them lowers the
	// camera 1 and pulls it back 2 from its running pose, and a second later it eases back.
	[Fact]
	public void SpeedStripsLowerTheCameraThenItComesBack()
	{
		RunDriver.StartRun(m_dir);
		RunDriver.DriveUntil(() => SceneControl.Instance.curView != null && SceneControl.Instance.curView.Section.name == "outviewstraight302", 1200);
		Transform anchor = PlayerControl.Pc.GetCameraAnchor();
		Vector3 rest = anchor.localPosition;
		RunDriver.DriveUntil(() => Run.moveSpeedState.isGoHighWay_b, 600);
		RunDriver.DriveUntil(() => Vector3.Distance(anchor.localPosition, rest + new Vector3(0f, -1f, -2f)) < 0.01f, 90);
		RunDriver.DriveUntil(() => Vector3.Distance(anchor.localPosition, rest) < 0.01f, 120);
		Assert.Equal(PlayerState.Alive, Run.playerState);
	}

	// A track item of the given Prefab/<model>, placed ahead of the player as a layout places it.
	static void PlaceAhead(string model, float dz)
	{
		GameObject item = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/" + model));
		item.name = model;
		item.transform.position = PlayerControl.Pc.PlayerBody.position + Vector3.forward * dz;
	}

	// The mini-game item sends the player up into the star sky (first time with its tip); stars are collected on
	// the way up, the dog comes into sight, and the run goes on afterwards. Touching another entry while up there
	// starts nothing more; the next entry climbs through another layout.
	[Fact]
	public void CandyMiniGameFliesUpCollectsStarsAndComesBack()
	{
		RunDriver.StartRun(m_dir);
		GameProcess.RunUntil(() => Run.FnishStartRoad, 400);
		PlaceAhead("item_minigame", 8);
		GameProcess.RunUntil(() => PlayerControl.Pc.PlayerRigid.GetComponent<FlyUpGetStarControl>() != null, 200);
		Assert.Equal(FunnyGame.AbsorbStarsGame, Run.funnyGameType);
		GameProcess.RunUntil(() => Time.timeScale == 0f, 100);
		Assert.Equal(1, Data.litGameNum);
		GameProcess.Click("GuidePanel/Btn_continue");
		float stars = Run.CurrantStar;

		PlaceAhead("item_minigame", 0);
		System.Collections.Generic.HashSet<string> first = Climb();
		Assert.True(Run.CurrantStar > stars);
		Assert.Equal(1, Data.litGameNum);
		Assert.Equal(RunState.Run, Run.runState);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.Contains(first, s => s.StartsWith("xyx_DOG"));

		// The next entry climbs through the next of the six layouts, placed its own way.
		PlaceAhead("item_minigame", 8);
		GameProcess.RunUntil(() => Run.funnyGameType == FunnyGame.AbsorbStarsGame, 200);
		Assert.False(first.SetEquals(Climb()));
	}

	// The star sky's items seen (name and place) until the player is back on the road.
	static System.Collections.Generic.HashSet<string> Climb()
	{
		var seen = new System.Collections.Generic.HashSet<string>();
		GameProcess.RunUntil(() =>
		{
			foreach (StarGameItem item in UnityEngine.Object.FindObjectsOfType<StarGameItem>()) seen.Add(item.name + item.transform.localPosition);
			return Run.funnyGameType == FunnyGame.None;
		}, 900);
		return seen;
	}

	// A gift box on the track flies to the HUD when touched; at the run's end the gift panel lists it and its Get
	// button pays it out and empties the list.
	[Fact]
	public void TrackGiftIsListedAtTheEndAndPaidOutOnce()
	{
		RunDriver.StartRun(m_dir);
		GameProcess.RunUntil(() => Run.FnishStartRoad, 400);
		GameObject box = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/item_libao"));
		box.transform.position = PlayerControl.Pc.PlayerBody.position + Vector3.forward * 8;
		GameProcess.RunUntil(() => GameGiftControl.GetInstance().GetGameGift().Count == 1, 100);
		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 900);
		EngineLoop.Run(2);
		GameProcess.Click("PlayerDeathPanel/PauseBg/MenuBtn");
		EngineLoop.Run(2);
		Assert.True(Open("GameGiftPanel"));
		Assert.Equal("1", Label("GameGiftPanel/Spr_bg/Lab_dic/Lab_count"));
		int wealth = Data.star + Data.diamond + Data.m_nCartCount;

		GameProcess.Click("GameGiftPanel/Spr_bg/Btn_get");
		Assert.True(Data.star + Data.diamond + Data.m_nCartCount > wealth);
		Assert.Empty(GameGiftControl.GetInstance().GetGameGift());
		Assert.False(Open("GameGiftPanel"));
	}

	// The run's screens show their start text: the HUD's star count 0 from the first frame, the 3-2-1
	// countdown after a pause (each number with its voice), and the paid revive's price tip on the death panel.
	[Fact]
	public void StarCountCountdownAndReviveTipShowTheirText()
	{
		RunDriver.StartRun(m_dir);
		Assert.Equal("0", Label("MainScenePanel/StarBg/StarLabel"));
		GameProcess.Click("MainScenePanel/PauseBtn");
		GameProcess.Click("InThePausePanel/PauseBg/ContinueBtn");
		UISprite number = GameObject.Find("TimerPanel/CountDown").GetComponent<UISprite>();
		var shown = new System.Collections.Generic.List<string>();
		GameProcess.RunUntil(() =>
		{
			foreach (AudioSource a in Sound.getInstance().AudioSouces)
				if (a.isPlaying && a.clip.name.StartsWith("voice_daojishi")) shown.Add(number.spriteName + " " + a.clip.name);
			return !Open("TimerPanel");
		}, 150);
		Assert.Equal(new[] { "daojishi_3 voice_daojishi3", "daojishi_2 voice_daojishi2", "daojishi_1 voice_daojishi1" }, shown);

		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 900);
		EngineLoop.Run(2);
		Assert.StartsWith("仅需4元", Label("PlayerDeathPanel/PauseBg/ResureBtn/Lab_tips"));
	}

	// Presses the fly button as the start road ends, on a save with 100 stars, no fly prop and its tip seen: the run
	// freezes on the buy panel, whose buy button pays for the star table's third row (60000 stars).
	static void BuyFlight(string dir, bool paid)
	{
		RunDriver.StartRun(dir, () => { Data.star = 100; Data.m_nPropFlyCount = 0; DataManager.instance.SetToolsNovice(PropsState.Fly, false); });
		GameProcess.RunUntil(() => GameProcess.Shown("MainScenePanel/Btn_fly"), 600);
		GameProcess.Click("MainScenePanel/Btn_fly");
		Assert.True(Open("BuyResourcePanel"));
		Assert.Equal(0f, Time.timeScale);
		AndroidJavaObject.AnswerPaid = paid;
		GameProcess.Click("BuyResourcePanel/Spr_bg/Btn_buy");
		Assert.False(Open("BuyResourcePanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	// The fly button with neither a fly prop nor 2000 stars: unpaid, the run goes on as it was; paid, the
	// bought stars come in, the flight's 2000 go out and the player is lifted to y 8 in its flying pose (block_1). The
	// sections stream on under the flight, so the player comes down on the road and runs on; the menu saves the stars
	// with the run's.
	[Fact]
	public void BoughtFlightLandsOnStreamedRoadAndTheRunGoesOn()
	{
		BuyFlight(m_dir, false);
		Assert.Equal(100, Data.star);
		Assert.Equal(PropsState.None, Run.propsState);

		BuyFlight(m_dir, true);
		Assert.Equal(100 + 60000 - 2000, Data.star);
		RunDriver.DriveUntil(() => PlayerControl.Pc.PlayerBody.position.y > 7.9f, 100);
		Assert.True(PlayerControl.Pc.PlayerBody.GetComponent<Animation>().IsPlaying("block_1"));
		Vector3 at = SceneControl.Instance.curView.Section.transform.position;

		RunDriver.DriveUntil(() => Run.propsState == PropsState.None && PlayerControl.Pc.PlayerBody.position.y < 0.1f, 600);
		Assert.NotEqual(at, SceneControl.Instance.curView.Section.transform.position);
		float landed = Run.MoveDistance;
		RunDriver.DriveUntil(() => Run.MoveDistance > landed + 300, 900);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		int stars = Data.star + (int)Run.CurrantStar;
		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(2);
		GameProcess.Click("InThePausePanel/PauseBg/MenuBtn");
		GameProcess.StartToHub(m_dir);
		Assert.Equal(stars, Data.star);
	}

	static int Multiplier { get { return int.Parse(Label("MainScenePanel/ScoreMultiBg/NaeDbLabel")); } }

	// The first obstacle section has Naers in rows; the careful player knocks one away per row, each counted for the
	// run, and the fifth reaches the first tier and raises the HUD's multiplier by one (the four before leave it as it was).
	[Fact]
	public void NaerHitsRaiseTheMultiplierAtTheFirstTier()
	{
		RunDriver.StartRun(m_dir);
		int multiplier = Multiplier;
		RunDriver.DriveUntil(() => Run.CasualNae == 4, 900);
		Assert.Equal(multiplier, Multiplier);
		RunDriver.DriveUntil(() => Run.CasualNae == 5, 60);
		Assert.Equal(multiplier + 1, Multiplier);
	}

	// The first obstacle section ends with a bar across the road; the careful player rolls under it (the roll key)
	// and runs on, and leaving it counts a crossed obstacle for the roll quest (type 2) and the achievements.
	[Fact]
	public void RollingUnderTheBarCountsForTheRollQuest()
	{
		RunDriver.StartRun(m_dir);
		RunDriver.DriveUntil(() => DayQuestData.GetInstance().crossObscleOnce == 1, 900);
		EngineLoop.Run(10);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.Equal(1, AchievementData.GetInstance().crossObsNum);
	}
}
