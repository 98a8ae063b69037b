using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The boss stage at 2000 m, the scene change at the fork after it, the gift box the track places every
// 15 sections; each from the hub's start button through the game's own code, driven by frames and keys.
public class BossTests : IDisposable
{
	readonly string m_dir = GameProcess.NewSaveFolder();

	public void Dispose()
	{
		Time.timeScale = 1f;
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static DataAI Data { get { return DataManager.instance.dataAI; } }

	static Game Run { get { return Game.GetInstance(); } }

	static bool Open(string panel) { return UIManager.getInstance().isPanelActive(panel); }

	static float BossHp { get { return BossHP.getInstance.transform.Find("HPLine").localScale.x; } }

	// A player with two scenes open who has had the boss guide (unless guided, a new save's default) starts a run whose
	// straight count (SceneControl.SectionNumber, what the track reads for the boss) is one short of 2000 m, and runs on
	// until the boss comes.
	void RunToTheBoss(bool guided = false)
	{
		RunDriver.StartRun(m_dir, () => { Data.unLock[1] = true; DataManager.instance.SetBossNovice(EnBossKind.BossAnJieFront, guided); });
		SceneControl.Instance.SectionNumber = 9;
		RunDriver.DriveUntil(() => BossControl.BC != null, 1200);
		EngineLoop.Step();
	}

	static int LaneOf(Transform t) { return Mathf.Clamp(Mathf.RoundToInt(t.position.x), -1, 1); }

	// A guide tip's arrow (left or right): the swipe it shows. False when no arrow shows.
	static bool SwipeAsTheTipShows()
	{
		EnGuideDirection tip = Run.guideDirection;
		if (tip != EnGuideDirection.GuideLeft && tip != EnGuideDirection.GuideRight) return false;
		Input.EnqueueKeyDown(tip == EnGuideDirection.GuideLeft ? KeyCode.A : KeyCode.D);
		return true;
	}

	// One frame of a player in the boss fight: swipes the way a guide tip's arrow shows and taps its continue button;
	// else keeps out of the lanes of the pillars ahead, runs into the bombs lying on the road (which fly back at the boss).
	static void BossDrive()
	{
		PlayerControl pc = PlayerControl.Pc;
		if (GuidePanel.m_bHaveInstance && GameProcess.Guide("Btn_continue").activeSelf)
		{
			GameProcess.Click("GuidePanel/Btn_continue");
			return;
		}
		if (!SwipeAsTheTipShows() && Run.playerState == PlayerState.Alive && pc.GetPlayerCurveState() == PlayerControl.CurveState.None && BossControl.IsPlayerCanContorl())
		{
			float z = pc.PlayerBody.position.z;
			int lane = Mathf.RoundToInt(pc.RelativeAxis), target = lane;
			bool[] pillar = new bool[3];
			foreach (BossObstacle p in UnityEngine.Object.FindObjectsOfType<BossObstacle>())
				if (p.transform.position.z - z > -1f && p.transform.position.z - z < 15f) pillar[LaneOf(p.transform) + 1] = true;
			float nearest = 15f;
			foreach (BossAnJieBoom b in UnityEngine.Object.FindObjectsOfType<BossAnJieBoom>())
			{
				int at = LaneOf(b.transform);
				float dz = b.transform.position.z - z;
				if (b.transform.position.y < 0.5f && dz > 0f && dz < nearest && !pillar[at + 1] && !pillar[(at + lane) / 2 + 1]) { nearest = dz; target = at; }
			}
			if (pillar[target + 1]) target = Array.IndexOf(pillar, false) - 1;
			if (target != lane) Input.EnqueueKeyDown(target < lane ? KeyCode.A : KeyCode.D);
		}
		EngineLoop.Step();
	}

	// One frame of a player before the back boss, which chases from behind (the camera looks back, so the keys swap):
	// swipes the way a guide tip's arrow shows, taps each dog that has landed once it has run up to within 5 m behind
	// (it flies back at the boss), keeps out of the lanes of the red dogs on the road (a tap does not stop them). With
	// the boss down to a fifth of its HP the player saves the taps for two dogs that come together, taps both at once,
	// and keeps out of the lane of a dog that comes alone as of a red dog.
	static void BackBossDrive()
	{
		PlayerControl pc = PlayerControl.Pc;
		SwipeAsTheTipShows();
		bool[] red = new bool[3];
		var near = new System.Collections.Generic.List<Transform>();
		foreach (BossAnJieDog dog in UnityEngine.Object.FindObjectsOfType<BossAnJieDog>())
		{
			Vector3 p = dog.transform.position;
			if (dog is BossRedDog) red[LaneOf(dog.transform) + 1] |= p.z < pc.PlayerBody.position.z + 1f;
			else if (p.y < 0.1f && p.z > pc.PlayerBody.position.z - 5f && p.z < pc.PlayerBody.position.z) near.Add(dog.transform);
		}
		foreach (Transform dog in near)
			if (BossHp > 0.25f || near.Count > 1) Input.EnqueueClick(Camera.main.WorldToScreenPoint(dog.position + Vector3.up * 0.5f));
			else red[LaneOf(dog) + 1] = true;
		int lane = Mathf.RoundToInt(pc.RelativeAxis);
		if (red[lane + 1] && Run.guideDirection == EnGuideDirection.None && pc.GetPlayerCurveState() == PlayerControl.CurveState.None && BossControl.IsPlayerCanContorl())
		{
			int target = Array.IndexOf(red, false) - 1;
			Input.EnqueueKeyDown((target < lane) != MainCameControl.Mc.GetIsFront() ? KeyCode.A : KeyCode.D);
		}
		EngineLoop.Step();
	}

	static void BossDriveUntil(Func<bool> cond, int maxFrames, Action drive = null)
	{
		for (int i = 0; i < maxFrames && !cond(); i++) (drive ?? BossDrive)();
		Assert.True(cond(), "not reached in " + maxFrames + " frames");
	}

	// At 2000 m the boss drives up behind and overtakes; it drops pillars and bombs, the player dodges the pillars
	// and kicks the bombs back until its HP is gone. The beaten boss pays a reward (BossGiftPanel) and, when the player
	// reaches its end, counts the win for the achievements, main task and the day quest of the scene. Its arrival stops
	// the scene's music and plays the Boss channel's own clip on a loop.
	[Fact]
	public void TheBossDropsPillarsAndBombsAndKickedBombsBeatIt()
	{
		RunToTheBoss();
		Assert.Equal(1, PlayerControl.Pc.m_nPlayBossTimes);
		Assert.IsType<BossViewAnJieFornt>(BossControl.BC.GetBossView());
		Assert.NotNull(GameObject.Find("player_boss_anjie"));
		int wealth = Data.star + Data.diamond + Data.m_nCartCount;

		Transform music = Music.GetInstance().transform;
		AudioSource boss = music.Find("Boss").GetComponent<AudioSource>();
		bool pillars = false, hit = false, bossMusic = false;
		BossDriveUntil(() =>
		{
			bossMusic |= boss.isPlaying && !music.Find("Back").GetComponent<AudioSource>().isPlaying;
			pillars |= UnityEngine.Object.FindObjectsOfType<BossObstacle>().Length > 0;
			hit |= BossHp < 1f && BossHp > 0f;
			return Open("BossGiftPanel");
		}, 900);
		Assert.True(pillars && hit && bossMusic);
		Assert.Equal("voice_boss", boss.clip.name);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.True(BossControl.BC.m_bIsEnd);
		Assert.Equal(0f, BossHp);
		Assert.True(Data.star + Data.diamond + Data.m_nCartCount > wealth);
		Assert.Equal(0, Data.m_mainTaskData.winBossNum);

		BossDriveUntil(() => Data.beatAnJieNum == 1, 600);
		Assert.Equal(1, Data.m_mainTaskData.winBossNum);
		Assert.Equal(1, DayQuestData.GetInstance().outWinBoss);
		GameProcess.RunUntil(() => BossControl.BC == null, 120);
		Assert.False(PlayerControl.Pc.m_bIsPlayingBoss);
		Assert.Equal(PlayerState.Alive, Run.playerState);
	}

	// Mistake: a player who stays in the middle lane runs into the first pillar: the fight ends in death, unbeaten,
	// its obstacles cleared, and the death panel comes.
	[Fact]
	public void RunningIntoABossPillarEndsTheFightUnbeaten()
	{
		RunToTheBoss();
		GameProcess.RunUntil(() => Run.playerState == PlayerState.Death, 600);
		Assert.True(PlayerControl.Pc.m_bIsPlayingBoss);
		Assert.Equal(1f, BossHp);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<BossObstacleBase>());
		GameProcess.RunUntil(() => Open("PlayerDeathPanel"), 200);
		Assert.False(Open("BossGiftPanel"));
		Assert.Equal(0, Data.beatAnJieNum);
		Assert.Equal(0, Data.m_mainTaskData.winBossNum);
	}

	// After the boss the road ends at the new-map arrow, the HUD announces the next open scene, the next section is
	// a fork, and its right branch (where the boss's end leaves the player) leads into the next scene, which loads, and
	// the run goes on there.
	[Fact]
	public void AfterTheBossTheForksRightBranchLeadsToTheNextScene()
	{
		RunToTheBoss();
		BossDriveUntil(() => BossControl.BC == null, 1500);
		Assert.NotNull(GameObject.Find("NewMapArrow"));
		Assert.Equal("mapFont1", GameObject.Find("MainScenePanel/ChangeSceneBar/MapSprite/MapFont").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(1f, PlayerControl.Pc.RelativeAxis);

		GameProcess.RunUntil(() => SceneControl.Instance.curView.Section.name == "outviewfork", 300);
		Assert.Equal("Out", SceneControl.Instance.CurSceneName);
		GameProcess.RunUntil(() => SceneControl.Instance.CurSceneName != "Out", 900);
		Assert.Equal("Forest", SceneControl.Instance.CurSceneName);
		Assert.True(Open("LoadingPanel"));
		// Out's sections give way to Forest's own (its straights carry its obstacle sections), its music plays, and the
		// player runs on over its first obstacle section: its stars taken, its low fence jumped.
		float stars = Run.CurrantStar;
		RunDriver.DriveUntil(() => !Open("LoadingPanel") && SceneControl.Instance.curView != null, 120);
		Assert.StartsWith("forestviewstraight30", SceneControl.Instance.curView.Section.name);
		Transform obstacles = SceneControl.Instance.curObstacle.Section.transform;
		Assert.StartsWith("forestobstacle00", obstacles.name);
		Assert.Null(GameObject.Find("outviewfork"));
		Assert.Contains(GameObject.Find("Music").GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.clip.name == "voice_forestbgm");
		RunDriver.DriveUntil(() => obstacles.InverseTransformPoint(PlayerControl.Pc.PlayerBody.position).z > 80f, 300);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.True(Run.CurrantStar > stars);
		Assert.True(Open("MainScenePanel"));
	}

	// The track keeps count of the sections passed; with 14 behind, the next one places no gift; the one after (the
	// 16th) places a gift box on the road of the next obstacle section, in the left or middle lane.
	[Fact]
	public void AGiftBoxIsPlacedOnTheRoadAfterFifteenSections()
	{
		RunDriver.StartRun(m_dir);
		typeof(SceneControl).GetField("m_nGiftRoadCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SceneControl.Instance, 14);
		RunDriver.DriveUntil(() => SceneControl.Instance.curView != null, 600);
		GameObject first = SceneControl.Instance.curView.Section;
		EngineLoop.Run(30);
		Assert.Null(GameGiftControl.GetInstance().m_goGift);

		RunDriver.DriveUntil(() => GameGiftControl.GetInstance().m_goGift != null, 900);
		Assert.NotSame(first, SceneControl.Instance.curView.Section);
		Transform gift = GameGiftControl.GetInstance().m_goGift.transform;
		Assert.Equal("item_libao", gift.name);
		Assert.StartsWith("outobstacle", gift.parent.name);
		Assert.Contains(gift.localPosition.x, new[] { -1f, 0f });
		Assert.InRange(gift.localPosition.z, 50f, 180f);
		Assert.Equal(0f, gift.position.y, 2);
	}

	// The guide, a new save's first boss: each of the guide's four waves drops one thing and its landing freezes the game
	// with a tip: a pillar in the player's lane (swipe left), a pillar in the new lane (swipe right), a dog to the right
	// (swipe right, kicked back), a bomb to the left (swipe left, kicked back), then a tap to go on. A player who follows
	// each tip with its key lives through the guide and beats the boss; the guide is over for good.
	[Fact]
	public void AFirstBossIsWonByFollowingItsGuide()
	{
		RunToTheBoss(true);
		Assert.True(BossControl.BC.m_bossNoviceControl.GetIsNovice());
		var tips = new System.Collections.Generic.List<EnGuideDirection>();
		BossDriveUntil(() =>
		{
			if (Run.guideDirection != EnGuideDirection.None) tips.Add(Run.guideDirection);
			return !BossControl.BC.m_bossNoviceControl.GetIsNovice() || Run.playerState == PlayerState.Death;
		}, 900);
		Assert.Equal(new[] { EnGuideDirection.GuideLeft, EnGuideDirection.GuideRight, EnGuideDirection.GuideRight, EnGuideDirection.GuideLeft }, tips);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		// The kicked dog and bomb have hit the boss for 1 and 3 of its 12.
		Assert.Equal(1, Run.BossDogSum);
		Assert.Equal(8f / 12f, BossHp, 3);
		Assert.False(Data.m_noviceData.GetBossNovice(EnBossKind.BossAnJieFront));

		BossDriveUntil(() => Open("BossGiftPanel"), 900);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.Equal(0f, BossHp);
	}

	// The back boss (Forest): it chases from behind and sends dogs after the player. A new save's first one is
	// guided: a red dog (swipe right to dodge it), then a dog to tap ("点击小摄影狗"). Each dog tapped flies back and hits
	// the boss; the player who taps them and keeps out of the red dogs' lanes beats it. The last two dogs, tapped
	// together, land at HP 0 and run its death three times (its speed x1.8 each): the boss, much faster, still ends the
	// fight as it overtakes the player, pays its reward and counts the win, and the run goes on into the next scene.
	[Fact]
	public void TheBackBossIsBeatenByTappingItsDogs()
	{
		// The save: Forest and City open, Forest picked on the map, the first run (which always goes to the first scene)
		// behind.
		RunDriver.StartRun(m_dir, () => { Data.unLock[1] = Data.unLock[2] = true; Data.SceneID = 1; DataManager.instance.SetIsFristRun(false); });
		Assert.Equal("Forest", SceneControl.Instance.CurSceneName);
		SceneControl.Instance.SectionNumber = 9;
		RunDriver.DriveUntil(() => BossControl.BC != null, 1200);
		EngineLoop.Step();
		Assert.IsType<BossViewAnJieBack>(BossControl.BC.GetBossView());
		int wealth = Data.star + Data.diamond + Data.m_nCartCount;

		string log = GameProcess.LogOf(() => BossDriveUntil(() => Open("BossGiftPanel") || Run.playerState == PlayerState.Death, 1500, BackBossDrive));
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.Equal(0f, BossHp);
		Assert.True(Run.BossDogSum >= 5);    // ten hits beat it; a dog that meets it with its body and its feet at once hits twice
		Assert.False(GameProcess.Guide("Lab_tips").activeSelf);
		Assert.False(Data.m_noviceData.GetBossNovice(EnBossKind.BossAnJieBack));
		Assert.True(Data.star + Data.diamond + Data.m_nCartCount > wealth);

		log += GameProcess.LogOf(() => BossDriveUntil(() => Data.beatAnJieNum == 1, 300, BackBossDrive));
		Assert.Equal(1, Data.m_mainTaskData.winBossNum);
		Assert.Equal(1, DayQuestData.GetInstance().forestWinBoss);
		log += GameProcess.LogOf(() => GameProcess.RunUntil(() => SceneControl.Instance.CurSceneName == "City", 1500));
		// Each run of its death leaves one such line (its explosion's removal is not on the back boss).
		Assert.Equal(3, log.Split("BossItemAnJieBack.RemoveExplosionEffect couldn't be called").Length - 1);
		Assert.Equal(PlayerState.Alive, Run.playerState);
		Assert.DoesNotContain("Exception", log);
	}
}
