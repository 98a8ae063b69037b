using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// Billing, exit and the rank list through SdkMgr, the Android billing stand-in and the rank server stand-in.
public class SdkTests : IDisposable
{
	readonly string m_dir;

	public SdkTests()
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		m_dir = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(m_dir);
		EngineLoop.SetPersistentDataPath(m_dir);
		AndroidJavaObject.Calls.Clear();
		AndroidJavaObject.AnswerPaid = false;
		ClearStatic(typeof(DataManager), "_instance");
		ClearStatic(typeof(GameDataManager), "instance");
		ClearStatic(typeof(MallManager), "_instance");
		ConfigGenetic.GetInstance().LoadConfig();
	}

	public void Dispose()
	{
		AndroidJavaObject.AnswerPaid = false;
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static void ClearStatic(Type type, string field)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			EngineLoop.Step();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done(), "timed out");
	}

	// The MainScene objects a purchase goes through, and the save loaded as SceneControl.OnStart does.
	static void BuildMainSceneServices()
	{
		new GameObject("SdkMgr").AddComponent<SdkMgr>();
		new GameObject("Sound").AddComponent<Sound>();
		new GameObject("DataEyeSDK").AddComponent<DataEyeSDK>();
		GameObject hub = new GameObject("CharacterListPanel");
		hub.SetActive(false);
		CharacterListPanel.instance = hub.AddComponent<CharacterListPanel>();
		GameDataManager.getInstance().Load();
	}

	[Fact]
	public void DiamondPackIsAddedAndSavedOnlyWhenTheBillingAnswersPaid()
	{
		BuildMainSceneServices();
		// As ShopPanel_Page builds a diamond row: the row prefab with ShopDiamondSprite for pack 1 (6 yuan).
		GameObject row = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Panel/ShopDiamondSprite"));
		row.AddComponent<ShopDiamondSprite>().itemID = 1;
		EngineLoop.Step();
		Schemas.MallConfigMallAttrDiamond pack = MallManager.instance.mallDiamondList[1];
		DataAI data = DataManager.instance.dataAI;
		int diamondBefore = data.diamond;
		int starBefore = data.star;
		GameObject buyBtn = row.transform.Find("ShopItem/BuyButton").gameObject;

		// Unpaid: the Java side answers PayFailed; nothing is granted or saved, and time runs again.
		Time.timeScale = 0f;
		buyBtn.SendMessage("OnClick");
		EngineLoop.Step();
		AndroidJavaObject.JavaCall pay = AndroidJavaObject.Calls.Single(c => c.Method == "MobilePay");
		Assert.Equal(new object[] { "<MOBILE_PAYCODE_05>", 600 }, pay.Args);
		Assert.Equal(diamondBefore, data.diamond);
		Assert.Equal(starBefore, data.star);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(File.Exists(Path.Combine(m_dir, "gamedb.dat")));

		// The test's own call makes the billing answer paid: one pack arrives and is saved.
		AndroidJavaObject.AnswerPaid = true;
		buyBtn.SendMessage("OnClick");
		EngineLoop.Step();
		Assert.Equal(diamondBefore + pack.num, data.diamond);
		Assert.Equal(starBefore + pack.GiftStarNum, data.star);
		Assert.Equal(1, data.m_mainTaskData.buyDiamondNum);

		ClearStatic(typeof(DataManager), "_instance");
		ClearStatic(typeof(GameDataManager), "instance");
		GameDataManager.getInstance().Load();
		Assert.Equal(diamondBefore + pack.num, DataManager.instance.dataAI.diamond);
	}

	[Fact]
	public void ExitButtonQuitsWhenTheSdkExitDialogConfirms()
	{
		new GameObject("SdkMgr").AddComponent<SdkMgr>();
		new GameObject("DataEyeSDK").AddComponent<DataEyeSDK>();
		GameObject panel = new GameObject("ExitGamePanel");
		GameObject bg = new GameObject("PauseBg");
		bg.transform.parent = panel.transform;
		foreach (string name in new[] { "ResureBtn", "ExitBtn" })
		{
			GameObject btn = new GameObject(name);
			btn.transform.parent = bg.transform;
			btn.AddComponent<UIButton>();
		}
		panel.AddComponent<ExitGamePanel>();
		EngineLoop.Step();

		panel.transform.Find("PauseBg/ExitBtn").gameObject.SendMessage("OnClick");

		Assert.Contains(AndroidJavaObject.Calls, c => c.Method == "Exit");
		Assert.True(EngineLoop.QuitRequested);
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public async System.Threading.Tasks.Task ScoreSentThroughHttpDataIsRankedInTheScoreList()
	{
		using (var server = new global::RankServer.RankServer(FreePort()))
		using (var http = new System.Net.Http.HttpClient())
		{
			HttpData.GetInstance().url = server.Url;
			// Another player is already on the board.
			await http.GetStringAsync(server.Url + "/GetPlayerRank?uuid=other&uname=other&score=5000&star=1");
			DataAI data = DataManager.instance.dataAI;
			data.name = "玩家_测试";
			data.topScore = 1234;
			data.star = 80;

			HttpData.GetInstance().GetHttpPlayerRank();
			RunUntil(() => data.scoreRank != 999);
			Assert.Equal(2, data.scoreRank);
			Assert.Equal(1, data.starRank);

			HttpData.GetInstance().GetHttpScore();
			RunUntil(() => data.ScoreRankList.Count == 2);
			Assert.Equal(new[] { "other", "玩家_测试" }, data.ScoreRankList.Select(r => r.uname));
			Assert.Equal(new[] { 1, 2 }, data.ScoreRankList.Select(r => r.rank));
			Assert.Equal(1234, data.ScoreRankList[1].score);
		}
	}
}
