using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameProcess;

// From the start to the hub and what the hub offers, through the game's own
// code as host/ starts it (GameProcess), reading back the screen and the save.
public class HubTests : IDisposable
{
	readonly string m_dir = NewSaveFolder();

	public void Dispose()
	{
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	// The first launch plays the video; a touch skips it and the hub opens with its money bar and hearts, and
	// its music: the Back channel plays voice_bgm on a loop, the run's channels wait.
	[Fact]
	public void FirstLaunchPlaysTheVideoThenOpensTheHub()
	{
		Restart(m_dir);
		EngineLoop.RegisterScene("MainScene", HostScenes.BuildMainScene);
		HostScenes.BuildStartScene();
		RunUntil(() => UnityEngine.Object.FindObjectOfType<vedioControl>() != null && UnityEngine.Object.FindObjectOfType<vedioControl>().enabled);
		EngineLoop.Run(30);
		Assert.Null(CharacterListPanel.instance);

		Input.EnqueueTouch(Vector2.zero, TouchPhase.Ended);
		RunUntil(() => CharacterListPanel.instance != null);
		EngineLoop.Run(3);

		Assert.Equal("CharacterListPanel", UIManager.getInstance().GetTopUiName());
		Assert.Equal(Data.star.ToString("n0"), Text("CharacterListPanel/MoneyPanel/TopLeftSprite1/MoneyStar"));
		Assert.Equal(Data.diamond.ToString("n0"), Text("CharacterListPanel/MoneyPanel/TopLeftSprite2/MoneyDiamond"));
		Assert.Equal("6", Text("CharacterListPanel/MoneyPanel/TopLeftSprite0/MoneyEnergy"));
		Assert.True(HeartPanel.GetInstance().gameObject.activeInHierarchy);
		Assert.False(Data.isFirst);
		AudioSource[] channels = Music.GetInstance().AudioSouces;
		AudioSource back = Array.Find(channels, a => a.name == "Back");
		Assert.True(back.isPlaying && back.loop);
		Assert.Equal("voice_bgm", back.clip.name);
		Assert.DoesNotContain(channels, a => a != back && a.isPlaying);
	}

	// Sound turned off in the settings is saved; the next launch reads it back, goes straight to
	// the hub without the video, and starts with Music and Sound silenced.
	[Fact]
	public void SecondLaunchKeepsSoundOffAndSkipsTheVideo()
	{
		ToHub(m_dir);
		Click("CharacterListPanel/MoneyPanel/Sprite/SettingButton");
		Click("SettingPanel/bg/btnList_spr/closeSound_btn");
		Assert.True(Data.isSoundClose);

		Restart(m_dir);
		EngineLoop.RegisterScene("MainScene", HostScenes.BuildMainScene);
		HostScenes.BuildStartScene();
		RunUntil(() => CharacterListPanel.instance != null, 300);
		EngineLoop.Run(3);

		Assert.False(UnityEngine.Object.FindObjectOfType<vedioControl>().enabled);
		Assert.True(GameDataManager.getInstance().IsJson);
		Assert.True(Data.isSoundClose);
		Assert.All(Music.GetInstance().AudioSouces, a => Assert.False(a.enabled));
		Assert.All(Sound.getInstance().AudioSouces, a => Assert.False(a.enabled));
		Click("CharacterListPanel/MoneyPanel/Sprite/SettingButton");
		Assert.True(Obj("SettingPanel/bg/btnList_spr/openSound_btn").activeSelf);
		Assert.Null(GameObject.Find("SettingPanel/bg/btnList_spr/closeSound_btn"));
	}

	// The money bar's settings button opens the settings; the start view (classic run) stays locked until the
	// first mission has a star, then opens with the button bar hidden, and its back button returns.
	[Fact]
	public void HubOpensSettingsAndTheStartViewOnceTheFirstMissionHasAStar()
	{
		ToHub(m_dir);
		// No quest finished: the quest count is hidden.
		Assert.NotNull(GameObject.Find("CharacterListPanel/MoneyPanel/Sprite/QuestButton"));
		Assert.Null(GameObject.Find("CharacterListPanel/MoneyPanel/Sprite/QuestButton/Sprite/TaskNum"));
		Click("CharacterListPanel/MoneyPanel/Sprite/SettingButton");
		Assert.True(UIManager.getInstance().isPanelActive("SettingPanel"));
		Click("SettingPanel/bg/close_btn");
		Assert.False(UIManager.getInstance().isPanelActive("SettingPanel"));

		// Locked: the click is ignored.
		Click("CharacterListPanel/Panel1/NextButton");
		Assert.Null(GameObject.Find("CharacterListPanel/Panel2"));

		// As MissionClearPanel does after the first mission's first star.
		Data.m_missionData.SetStarsInfo(0, 1);
		CharacterListPanel.instance.SetJingDianBtnStage();
		Click("CharacterListPanel/Panel1/NextButton");
		Assert.NotNull(GameObject.Find("CharacterListPanel/Panel2/btn/StartButton"));
		Assert.Null(GameObject.Find("CharacterListPanel/Panel1"));
		Assert.Null(GameObject.Find("CharacterListPanel/MoneyPanel/Sprite"));

		Click("CharacterListPanel/Panel2/btn/BackButton");
		Assert.NotNull(GameObject.Find("CharacterListPanel/Panel1"));
		Assert.NotNull(GameObject.Find("CharacterListPanel/MoneyPanel/Sprite/SettingButton"));
	}

	// After the rank server login (the rank list), back on the hub the day's award opens; GetAward adds its
	// stars once (a second press on the closing panel does nothing), saves, and does not reopen on the next return;
	// the hub's award button then closes it at once. The next launch's server login opens day 2 and pays it.
	[Fact]
	public void LoginAwardOpensAfterTheServerLoginAndPaysOnce()
	{
		using (var server = new global::RankServer.RankServer(FreePort()))
		{
			ToHub(m_dir);
			Data.m_uiGuideData.m_bIsGuide = false;    // a player past the guide
			HttpData.GetInstance().url = server.Url;
			int stars = Data.star;
			int award = LoginAwardConfig.GetAll()[0].award.star;

			Click("CharacterListPanel/MoneyPanel/Sprite/RankButton");
			// The login is a real request to the server stand-in: frames wait for its answer.
			WaitFor(() => HttpData.GetInstance().isLoginSuccess);
			Assert.False(UIManager.getInstance().isPanelActive("LoginAwardPanel"));
			Click("RankListPanel/MoneyPanel/Btn_Back");
			Assert.True(UIManager.getInstance().isPanelActive("LoginAwardPanel"));
			Assert.Equal(award.ToString(), Text("LoginAwardPanel/Day1/Lab_num"));
			Assert.True(Obj("LoginAwardPanel/GetSpr1").activeSelf);

			GameObject get = Obj("LoginAwardPanel/GetButton");
			get.SendMessage("OnClick");
			get.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			EngineLoop.Run(2);

			Assert.Equal(stars + award, Data.star);
			Assert.Equal((stars + award).ToString("n0"), Text("CharacterListPanel/MoneyPanel/TopLeftSprite1/MoneyStar"));
			Assert.True(Data.loginAwardList[0].received);
			Assert.False(UIManager.getInstance().isPanelActive("LoginAwardPanel"));
			Assert.Contains(DCRecord.Calls, c => c.StartsWith("DCCoin.gain(") && c.Contains(award + ", " + (stars + award)));

			Click("CharacterListPanel/MoneyPanel/Sprite/RankButton");
			Click("RankListPanel/MoneyPanel/Btn_Back");
			Assert.False(UIManager.getInstance().isPanelActive("LoginAwardPanel"));
			Click("CharacterListPanel/Panel1/LoginAwardButton");
			Assert.False(UIManager.getInstance().isPanelActive("LoginAwardPanel"));
			Assert.Equal(stars + award, Data.star);

			ToHub(m_dir);
			Assert.True(Data.loginAwardList[0].islogined);
			Assert.Equal(stars + award, Data.star);
			HttpData.GetInstance().url = server.Url;
			Click("CharacterListPanel/MoneyPanel/Sprite/RankButton");
			WaitFor(() => HttpData.GetInstance().isLoginSuccess);
			Click("RankListPanel/MoneyPanel/Btn_Back");
			Assert.True(Obj("LoginAwardPanel/GetSpr2").activeSelf);
			Click("LoginAwardPanel/GetButton");
			Assert.Equal(stars + award + LoginAwardConfig.GetAll()[1].award.star, Data.star);
		}
	}

	// Hearts come back while the program is closed, ten minutes each, but never above 6.
	[Fact]
	public void HeartsRefillWhileClosedUpToSix()
	{
		ToHub(m_dir);
		Data.m_heartData.UseOneHeart();
		Data.m_heartData.UseOneHeart();
		Data.m_heartData.UseOneHeart();
		Data.m_heartData.m_dbLastTicks -= 25;     // closed 25 minutes ago
		DataManager.instance.SaveData();
		ToHub(m_dir);
		Assert.Equal(5, Data.m_heartData.GetHeartCount());

		Data.m_heartData.m_dbLastTicks -= 70;
		DataManager.instance.SaveData();
		ToHub(m_dir);
		Assert.Equal(6, Data.m_heartData.GetHeartCount());
		Assert.Null(GameObject.Find("HeartPanel/Spr_timeBg/Lab_time"));

		// Full for ten hours, then one heart used: it is not back on the next launch.
		Data.m_heartData.m_dbLastTicks -= 600;
		Data.m_heartData.UseOneHeart();
		DataManager.instance.SaveData();
		ToHub(m_dir);
		Assert.Equal(5, Data.m_heartData.GetHeartCount());
	}

	// With no heart left the hub's countdown still runs: at its end one heart comes back and it restarts from 10:00.
	[Fact]
	public void TheCountdownAddsOneHeartWithNoHeartLeftAndRestarts()
	{
		ToHub(m_dir);
		while (Data.m_heartData.GetHeartCount() > 0) Data.m_heartData.UseOneHeart();
		Data.m_heartData.SetLeftSeconds(1);    // the countdown one second from its end
		System.Threading.Thread.Sleep(1100);   // the panel counts wall-clock seconds
		EngineLoop.Run(31);
		Assert.Equal(1, Data.m_heartData.GetHeartCount());
		Assert.Matches("^(10:00|09:5[89])$", Text("HeartPanel/Spr_timeBg/Lab_time"));

		EngineLoop.Run(31);
		Assert.Equal(1, Data.m_heartData.GetHeartCount());
	}

	// Help and about open and close without saving anything; more games goes to SdkMgr; sound back on
	// is saved and lets the hub's clicks sound again.
	[Fact]
	public void SettingsHelpAboutMoreGamesAndSoundOn()
	{
		ToHub(m_dir);
		Click("CharacterListPanel/MoneyPanel/Sprite/SettingButton");
		Click("SettingPanel/bg/btnList_spr/closeSound_btn");
		int version = Data.data_version;

		Click("SettingPanel/bg/btnList_spr/help_btn");
		Assert.Null(GameObject.Find("SettingPanel/bg/btnList_spr"));
		Click("SettingPanel/bg/helpDec_spr/return_btn");
		Click("SettingPanel/bg/btnList_spr/about_btn");
		Assert.NotNull(GameObject.Find("SettingPanel/bg/aboutDec_lab/wid_dic"));
		Click("SettingPanel/bg/aboutDec_lab/return_btn");
		Assert.Null(GameObject.Find("SettingPanel/bg/aboutDec_lab"));
		Assert.Equal(version, Data.data_version);

		Click("SettingPanel/bg/btnList_spr/moreGame_btn");
		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "MoreGame");

		// Silenced: the click sound finds only disabled sources.
		Sound.getInstance().Play("voice_click");
		Assert.DoesNotContain(Sound.getInstance().AudioSouces, a => a.isPlaying);
		Click("SettingPanel/bg/btnList_spr/openSound_btn");
		Assert.False(Data.isSoundClose);
		Assert.Equal(version + 1, Data.data_version);
		Assert.All(Music.GetInstance().AudioSouces, a => Assert.True(a.enabled));
		Obj("SettingPanel/bg/close_btn").SendMessage("OnClick");
		Assert.Contains(Sound.getInstance().AudioSouces, a => a.isPlaying && a.clip.name == "voice_click");
	}

	// Each sound takes the first idle source of Sound's four; a fifth at once is dropped without harm.
	[Fact]
	public void SoundsTakeIdleSourcesAndDropWhenAllAreBusy()
	{
		ToHub(m_dir);
		foreach (AudioSource a in Sound.getInstance().AudioSouces) a.Stop();
		string[] names = { "voice_click", "voice_fanye", "voice_pay", "voice_buy", "voice_lvup" };
		foreach (string n in names) Sound.getInstance().Play(n);

		Assert.Equal(names.Take(4), Sound.getInstance().AudioSouces.Select(a => a.clip.name));
		Assert.All(Sound.getInstance().AudioSouces, a => Assert.True(a.isPlaying));
	}

	// Escape on the hub opens the exit dialog; continue closes it; exit goes through SdkMgr.Exit, closes
	// the DataEye session and quits, writing no save.
	[Fact]
	public void EscapeOnTheHubOpensTheExitDialogAndExitQuitsThroughTheSdk()
	{
		ToHub(m_dir);
		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(2);
		Click("ExitGamePanel/PauseBg/ResureBtn");
		Assert.False(UIManager.getInstance().isPanelActive("ExitGamePanel"));
		Assert.False(EngineLoop.QuitRequested);

		Input.EnqueueKeyDown(KeyCode.Escape);
		EngineLoop.Run(2);
		Assert.True(UIManager.getInstance().isPanelActive("ExitGamePanel"));
		int version = Data.data_version;
		Click("ExitGamePanel/PauseBg/ExitBtn");

		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "Exit");
		Assert.Contains("DCAgent.onKillProcessOrExit()", DCRecord.Calls);
		Assert.True(EngineLoop.QuitRequested);
		Assert.Equal(version, Data.data_version);
	}

	// The launch opens the DataEye session with the pay channel; going to the background and back is reported.
	[Fact]
	public void LaunchOpensTheDataEyeSessionAndPausesAreReported()
	{
		DCRecord.Calls.Clear();
		ToHub(m_dir);
		Assert.Contains(DCRecord.Calls, c => c.StartsWith("DCAgent.initConfig("));
		Assert.Contains("DCAgent.onResume()", DCRecord.Calls);

		Obj("DataEyeSDK").SendMessage("OnApplicationPause", true);
		Obj("DataEyeSDK").SendMessage("OnApplicationPause", false);
		Assert.Equal(new[] { "DCAgent.onPause()", "DCAgent.onResume()" }, DCRecord.Calls.Skip(DCRecord.Calls.Count - 2));
	}

	// The hub's login-screen button shows LoginPanel and hides the hub; LoginButton brings the hub back and
	// closes LoginPanel.
	[Fact]
	public void TheHubsLoginButtonOpensTheLoginScreenWhoseLoginButtonReturnsToTheHub()
	{
		ToHub(m_dir);
		Click("CharacterListPanel/Panel1/LoginPanelButton");
		Assert.Equal("LoginPanel", UIManager.getInstance().GetTopUiName());
		Assert.False(Shown("CharacterListPanel"));

		Click("LoginPanel/LoginButton");
		Assert.Equal("CharacterListPanel", UIManager.getInstance().GetTopUiName());
		Assert.False(Shown("LoginPanel"));
		Assert.True(Shown("CharacterListPanel/Panel1/LoginPanelButton"));
	}
}
