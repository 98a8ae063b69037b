using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;
using static GameProcess;

// The small and legacy screens, share, the editor tools and the novice guides that GuideTests leaves.
public class ExtrasTests : IDisposable
{
	readonly string m_dir = NewSaveFolder();

	public void Dispose()
	{
		Time.timeScale = 1f;
		try { Directory.Delete(m_dir, true); } catch (IOException) { }
	}

	static GameObject Button(string path, Transform parent)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Transform tf = parent;
		string[] parts = path.Split('/');
		for (int i = 0; i < parts.Length - 1; i++)
		{
			Transform child = tf.Find(parts[i]);
			if (child == null)
			{
				child = new GameObject(parts[i]).transform;
				child.parent = tf;
			}
			tf = child;
		}
		go.transform.parent = tf;
		go.AddComponent<UIButton>();
		return go;
	}

	// NotYetPanel ("coming soon") from its action, GetItemPanel closed by its button, UIManager's LoadingUIPanel.
	[Fact]
	public void PlaceholderPanelsOpenFromTheirButtonsAndClose()
	{
		StartToHub(m_dir);

		new GameObject("MapSoon").AddComponent<NotYetPanelAction>().SendMessage("OnClick");
		Assert.True(UIManager.getInstance().isPanelActive("NotYetPanel"));
		Panel("NotYetPanel").SendMessage("OnClick");
		Assert.False(UIManager.getInstance().isPanelActive("NotYetPanel"));

		// GetItemPanel's button closes it, as NotYetPanel's own click does (nothing opens it: shown as an old caller would).
		UIManager.getInstance().activePanel("GetItemPanel");
		Assert.True(UIManager.getInstance().isPanelActive("GetItemPanel"));
		new GameObject("GetItem").AddComponent<GetItemButton>().SendMessage("OnClick");
		Assert.False(UIManager.getInstance().isPanelActive("GetItemPanel"));

		UIManager.getInstance().addLoading();
		Assert.True(UIManager.getInstance().isPanelActive("LoadingUIPanel"));
		UIManager.getInstance().removeLoading();
		Assert.False(UIManager.getInstance().isPanelActive("LoadingUIPanel"));
	}

	// InfosPanel, the toast: slides in, shows its sprite, slides out and removes itself.
	[Fact]
	public void InfosPanelSlidesInShowsItsSpriteAndRemovesItself()
	{
		StartToHub(m_dir);

		UIManager.getInstance().activePanel("InfosPanel");
		InfosPanel.instance.SetInfosPanalSpriteName("info_newmap");
		Transform sprite = InfosPanel.instance.transform.Find("InfosSprite");
		Assert.Equal("info_newmap", sprite.GetComponent<UISprite>().spriteName);
		EngineLoop.Run(3);
		Assert.InRange(sprite.localPosition.x, -959f, -1f);

		EngineLoop.Run(30);
		Assert.Equal(0f, sprite.localPosition.x);
		RunUntil(() => InfosPanel.instance == null, 200);
	}

	// PushListPanel lists pushed items from prefab/ui/push/PushListPanelItem, spaced in a row, and renames them.
	[Fact]
	public void PushListPanelListsItemsAndRenamesThem()
	{
		StartToHub(m_dir);
		UIManager.getInstance().activePanel("PushListPanel");
		PushListPanel push = PushListPanel.instance;

		push.StartCoroutine(push.AddItem("gift", 200f, "ico_gift", "lab_gift", "btn_get"));
		push.StartCoroutine(push.AddItem("rank", 200f, "ico_rank", "lab_rank", "btn_go"));
		EngineLoop.Run(2);

		Transform list = push.transform.Find("List");
		Assert.Equal(2, list.childCount);
		Assert.Equal("ico_gift", list.Find("gift/PushIconSprite").GetComponent<UISprite>().spriteName);
		Assert.Equal(-100f, list.Find("gift").localPosition.x);
		Assert.Equal(100f, list.Find("rank").localPosition.x);

		push.ModifyItem("gift", "shop", "ico_shop", "lab_shop", "btn_buy");
		Assert.Null(list.Find("gift"));
		Assert.Equal("btn_buy", list.Find("shop/PushButton").GetComponent<UISprite>().spriteName);
		// An item that is not listed is left alone.
		push.ModifyItem("gift", "none", "a", "b", "c");
		Assert.Equal(2, list.childCount);
	}

	// QuestListPanel shows the money in the hub's MoneyPanel labels; its back button is the hub's.
	[Fact]
	public void QuestListPanelShowsTheMoneyAndGoesBackToTheHub()
	{
		StartToHub(m_dir);
		Data.star = 12345;
		Data.diamond = 67;

		UIManager.getInstance().activePanel("QuestListPanel");
		EngineLoop.Step();
		Assert.Equal("12,345", GameObject.Find("MoneyStar").GetComponent<UILabel>().text);
		Assert.Equal("67", GameObject.Find("MoneyDiamond").GetComponent<UILabel>().text);

		CharacterListPanel.accessName = "QuestListPanel";
		Panel("QuestListPanel").transform.Find("BackButton").SendMessage("OnClick");
		Assert.Null(Panel("QuestListPanel"));
		Assert.True(CharacterListPanel.instance.gameObject.activeSelf);
	}

	// The old bottom bar switches the hub for the task list and back; the map is "coming soon".
	[Fact]
	public void BottomBarSwitchesBetweenTheHubAndItsScreens()
	{
		StartToHub(m_dir);
		GameObject bar = new GameObject("ButtomBtnBar");
		bar.SetActive(false);
		foreach (string name in new[] { "BtnBack", "BtnMap", "BtnTask", "BtnAchievement", "BtnBaby" })
			Button("SprBarBg/" + name, bar.transform);
		bar.AddComponent<ButtomBtnBar>();
		bar.SetActive(true);
		EngineLoop.Step();
		CharacterListPanel.accessName = "CharacterListPanel";

		Click("ButtomBtnBar/SprBarBg/BtnTask");
		Assert.True(UIManager.getInstance().isPanelActive("TaskPanel"));
		Assert.False(CharacterListPanel.instance.gameObject.activeSelf);
		Assert.Equal("TaskPanel", CharacterListPanel.accessName);
		// The task button on the task list does nothing more.
		GameObject task = Panel("TaskPanel");
		Click("ButtomBtnBar/SprBarBg/BtnTask");
		Assert.Same(task, Panel("TaskPanel"));

		Click("ButtomBtnBar/SprBarBg/BtnBack");
		Assert.False(UIManager.getInstance().isPanelActive("TaskPanel"));
		Assert.True(CharacterListPanel.instance.gameObject.activeSelf);

		Click("ButtomBtnBar/SprBarBg/BtnMap");
		Assert.True(UIManager.getInstance().isPanelActive("NotYetPanel"));
	}

	// ScrollBarButton, the old small carousel's arrows: one character either way, held at both ends.
	[Fact]
	public void ScrollBarButtonsStepTheSmallCarouselWithinItsEnds()
	{
		StartToHub(m_dir);
		CharacterListPanel hub = CharacterListPanel.instance;
		Transform grid = new GameObject("UIGrid").transform;
		grid.gameObject.SetActive(false);
		Transform view = new GameObject("CharacterView(Small)").transform;
		Transform sprite = new GameObject("ButtonSprite").transform;
		sprite.parent = hub.transform;
		view.parent = sprite;
		grid.parent = view;
		UICenterOnChild center = grid.gameObject.AddComponent<UICenterOnChild>();
		for (int i = 0; i < hub.characterArr.Count; i++)
		{
			GameObject item = new GameObject(hub.characterArr[i].characterConfigData.model);
			item.transform.parent = grid;
			item.AddComponent<CharacterValue>().index = i;
		}
		center.CenterOn(grid.GetChild(0));
		GameObject left = new GameObject("ScrollButton(Left)");
		left.AddComponent<ScrollBarButton>().characterListPanel = hub;
		GameObject right = new GameObject("ScrollButton(Right)");
		right.AddComponent<ScrollBarButton>().characterListPanel = hub;
		EngineLoop.Step();

		left.SendMessage("OnClick");
		Assert.Equal(0, ScrollBarButton.index);
		Assert.Same(grid.GetChild(0).gameObject, center.centeredObject);

		right.SendMessage("OnClick");
		right.SendMessage("OnClick");
		Assert.Equal(2, ScrollBarButton.index);
		Assert.Equal(hub.characterArr[2].characterConfigData.model, center.centeredObject.name);

		int last = hub.characterArr.Count - 1;
		center.CenterOn(grid.GetChild(last));
		right.SendMessage("OnClick");
		Assert.Equal(last, ScrollBarButton.index);
	}

	// CenterCamera(_Small) fit a camera between the SX/SX2 markers; UIViewport between two corners.
	[Fact]
	public void CenteredCamerasAndViewportFitTheirMarkers()
	{
		Restart(m_dir);
		GameObject main = new GameObject("Camera");
		main.tag = "MainCamera";
		Camera cam = main.AddComponent<Camera>();
		cam.orthographic = true;
		main.transform.position = new Vector3(0, 0, -10);
		new GameObject("SX").transform.position = new Vector3(-2, 0, 0);
		new GameObject("SX2").transform.position = new Vector3(-1, 0, 0);
		GameObject big = new GameObject("BigView");
		big.AddComponent<Camera>();
		big.AddComponent<CenterCamera>();
		GameObject small = new GameObject("SmallView");
		small.AddComponent<Camera>();
		small.AddComponent<CenterCamera_Small>();
		GameObject port = new GameObject("Viewport");
		Camera portCam = port.AddComponent<Camera>();
		UIViewport viewport = port.AddComponent<UIViewport>();
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-2, 1, 0);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(2, -1, 0);
		viewport.fullSize = 5f;
		EngineLoop.Run(3);

		float x = cam.WorldToScreenPoint(new Vector3(-2, 0, 0)).x / Screen.width;
		float x2 = cam.WorldToScreenPoint(new Vector3(-1, 0, 0)).x / Screen.width;
		Assert.InRange(x, 0.01f, x2 - 0.01f);
		Assert.Equal(new Rect(x, 0, 1 - 2 * x, 1), big.GetComponent<Camera>().rect);
		Assert.Equal(new Rect(x2, 0, 1 - 2 * x2, 1), small.GetComponent<Camera>().rect);

		Vector3 tl = cam.WorldToScreenPoint(viewport.topLeft.position);
		Vector3 br = cam.WorldToScreenPoint(viewport.bottomRight.position);
		float height = (tl.y - br.y) / Screen.height;
		Assert.Equal(br.y / Screen.height, portCam.rect.y, 4);
		Assert.Equal(height, portCam.rect.height, 4);
		Assert.Equal(5f * height, portCam.orthographicSize, 4);
	}

	// The result screen as a run's end leaves it (the run's own tests reach it through a run).
	static void ShowResultScreen()
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Panel/ClearPagePanel"));
		go.name = "ClearPagePanel";
		go.transform.parent = UIManager.getInstance().container.transform;
		EngineLoop.Step();
	}

	// The result screen's share button opens the UMeng share panel with a screenshot; the stand-in shares nothing.
	[Fact]
	public void ShareButtonSharesAScreenshotAndHearsThatNothingWasShared()
	{
		StartToHub(m_dir);
		ShowResultScreen();

		// The screenshot is written at the click frame's end; the share opens the frame after.
		string log = LogOf(() => { Click("ClearPagePanel/ButtonSprite/Button_Share"); EngineLoop.Step(); });
		Assert.True(File.Exists(Path.Combine(m_dir, "Sceenshot.png")));
		Assert.Contains("nothing shared", log);

		// A development build has no share: the button only says so.
		Environment.SetEnvironmentVariable("GAME_CHANNEL_ID", "Dev");
		try
		{
			File.Delete(Path.Combine(m_dir, "Sceenshot.png"));
			StartToHub(m_dir);
			ShowResultScreen();
			log = LogOf(() => Click("ClearPagePanel/ButtonSprite/Button_Share"));
		}
		finally { Environment.SetEnvironmentVariable("GAME_CHANNEL_ID", null); }
		Assert.Contains("Share为空", log);
		Assert.False(File.Exists(Path.Combine(m_dir, "Sceenshot.png")));
	}

	// The editor tool reads StreamingAssets/dat/ResourceDependencies.xml, and writes it back with the entries it was given.
	[Fact]
	public void ResourceDependenciesToolWritesTheTableTheGameReads()
	{
		Restart(m_dir);
		string assets = Path.Combine(m_dir, "Assets");
		Directory.CreateDirectory(Path.Combine(assets, "StreamingAssets", "dat"));
		File.Copy(Path.Combine(EngineLoop.FindRepoAssets(), "StreamingAssets", "dat", "ResourceDependencies.xml"),
			Path.Combine(assets, "StreamingAssets", "dat", "ResourceDependencies.xml"));
		EngineLoop.Reset(assets);
		EngineLoop.SetPersistentDataPath(m_dir);

		ResourceDependenciesHandler.InitByEditor();
		Assert.NotNull(ResourceDependenciesHandler.FindResourceEntry("prefab/Effects-bao"));
		Schemas.ResourceDependenciesEntry added = new Schemas.ResourceDependenciesEntry();
		added.url = "prefab/Effects-goumai";
		added.require = "Shader/CurvedNoShadow";
		ResourceDependenciesHandler.Entrys = new[] { ResourceDependenciesHandler.Entrys[0], added };
		ResourceDependenciesHandler.GenerateFile();

		// The next start reads the written table.
		ResourceDependenciesHandler.Entrys = new Schemas.ResourceDependenciesEntry[0];
		ResourceDependenciesHandler.InitByEditor();
		Assert.Equal(new[] { "Shader/CurvedNoShadow" }, ResourceDependenciesHandler.GetResourceDependencies("PREFAB/Effects-Goumai"));
		Assert.Null(ResourceDependenciesHandler.GetResourceDependencies("prefab/none"));
	}

	// ConfigGenetic.SaveConfig writes the scene table it loaded to persistentDataPath/dat/SceneConfig.bin.
	[Fact]
	public void SaveConfigWritesTheSceneTableAsBinary()
	{
		Restart(m_dir);
		// Its file path is fixed when the class is first used: as in a new process on this save folder.
		typeof(ConfigGenetic).GetField("filePath", BindingFlags.NonPublic | BindingFlags.Static)
			.SetValue(null, Application.persistentDataPath + "/dat/SceneConfig.bin");
		ConfigGenetic.GetInstance().LoadConfig();

		ConfigGenetic.GetInstance().SaveConfig();

		string file = Path.Combine(m_dir, "dat", "SceneConfig.bin");
		Assert.True(File.Exists(file));
#pragma warning disable SYSLIB0011
		Schemas.SceneConfig saved;
		using (FileStream fs = File.OpenRead(file)) saved = (Schemas.SceneConfig)new BinaryFormatter().Deserialize(fs);
#pragma warning restore SYSLIB0011
		Assert.Equal(ConfigGenetic.GetInstance().GetSceneNames(), Array.ConvertAll(saved.Style, s => s.SceneName));
		Assert.Equal(ConfigGenetic.GetInstance().GetGuideViewName(), saved.GuideViewName);
	}
	// SaveSceneXML writes every layout under Resources/test_xmlScene/task as the binary the game reads: from the
	// same prefabs it gives the files the repo ships in StreamingAssets/test_sceneInfo/task.
	[Fact]
	public void SaveSceneXmlWritesTheShippedLayouts()
	{
		Restart(m_dir);
		string repo = EngineLoop.FindRepoAssets();
		string assets = Path.Combine(m_dir, "Assets");
		foreach (string dir in Directory.GetDirectories(repo, "*", SearchOption.AllDirectories))
			Directory.CreateDirectory(dir.Replace(repo, assets));
		foreach (string file in Directory.GetFiles(Path.Combine(repo, "Resources"), "*", SearchOption.AllDirectories))
			File.Copy(file, file.Replace(repo, assets));
		string shipped = Path.Combine(repo, "StreamingAssets", "test_sceneInfo", "task");
		EngineLoop.Reset(assets);
		EngineLoop.SetPersistentDataPath(m_dir);

		new GameObject("SaveSceneXML").AddComponent<SaveSceneXML>();
		EngineLoop.Run(200);

		string[] files = Directory.GetFiles(shipped, "*.txt", SearchOption.AllDirectories);
		Assert.NotEmpty(files);
		foreach (string file in files)
			Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(file.Replace(repo, assets)));
	}

	// ---- The novice guides (GuideTests has a prop's first-use tip and the boss tip) ----

	// The prop-button guide: on a new player's first run the prop buttons come up with a finger on the shield, time
	// stands still, and only the shield button goes on.
	[Fact]
	public void PropButtonGuideHoldsTheRunUntilTheShieldIsPressed()
	{
		RunDriver.StartRun(m_dir, () => Data.m_bIsPropGuide = true);
		RunUntil(() => UIManager.getInstance().isPanelActive("PropPanel") && Time.timeScale == 0f, 1000);
		GameObject finger = GameObject.Find("PropPanel/wid_btns/Btn_shield/Spr_GuideFindger");
		Assert.NotNull(finger);
		Assert.NotNull(GameObject.Find("PropPanel/Spr_tipsBg"));

		int doubles = Data.m_nPropDoubleCount;
		Click("PropPanel/wid_btns/Btn_double");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(doubles, Data.m_nPropDoubleCount);
		Assert.True(Data.m_bIsPropGuide);

		int shields = Data.m_nPropShieldCount;
		Click("PropPanel/wid_btns/Btn_shield");
		Assert.False(Data.m_bIsPropGuide);
		Assert.False(finger.activeSelf);
		Assert.Equal(shields - 1, Data.m_nPropShieldCount);
	}

	// The fly prop's first use stops the run on its tip until the player taps on; the flag is spent.
	[Fact]
	public void FirstFlightShowsTheFlyTipOnce()
	{
		RunDriver.StartRun(m_dir);
		RunUntil(() => Game.GetInstance().FnishStartRoad, 1000);
		Assert.True(DataManager.instance.GetToolsNovice(PropsState.Fly));
		Data.m_nPropFlyCount = 1;
		MainScenePanel.Msp.OnShowFlyBtn();
		Click("MainScenePanel/Btn_fly");

		RunUntil(() => GuidePanel.m_bHaveInstance && Guide("Spr_fly").activeSelf, 600);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(DataManager.instance.GetToolsNovice(PropsState.Fly));
		Guide("Btn_continue").SendMessage("OnClick");
		Assert.False(Guide("Spr_fly").activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	// The star mini-game's first time: its tip holds the game (the climb does not go on) until the tap, which spends its flag.
	[Fact]
	public void FirstStarMiniGameWaitsOnItsTip()
	{
		RunDriver.StartRun(m_dir);
		RunUntil(() => Game.GetInstance().FnishStartRoad, 1000);
		SceneControl.Instance.FlyUpGetStarEnter();

		RunUntil(() => GuidePanel.m_bHaveInstance && Guide("Spr_small").activeSelf, 600);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(FunnyGame.AbsorbStarsGame, GuidePanel.GetInstance().SmallGameType);
		Assert.True(DataManager.instance.GetSmallGameNovice(FunnyGame.AbsorbStarsGame));

		Guide("Btn_continue").SendMessage("OnClick");
		Assert.False(DataManager.instance.GetSmallGameNovice(FunnyGame.AbsorbStarsGame));
		Assert.Equal(FunnyGame.None, GuidePanel.GetInstance().SmallGameType);
		Assert.Equal(1f, Time.timeScale);
	}

	// A layout's hint item (a go_guide child with OpGuideItem, its type from the layout) as the loader places it ahead.
	static OpGuideItem PlaceHint(int type)
	{
		GameObject item = new GameObject("item_guide");
		GameObject hint = new GameObject("go_guide");
		hint.transform.parent = item.transform;
		BoxCollider box = hint.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(8, 4, 2);
		OpGuideItem op = hint.AddComponent<OpGuideItem>();
		op.m_nType = type;
		Transform player = PlayerControl.Pc.Player;
		item.transform.position = player.position + player.forward * 6f;
		return op;
	}

	// In-level hints: the player running into a hint shows its swipe arrow (without holding the run), leaving it
	// takes the arrow away; once mission 2 has stars the hints stay quiet.
	[Fact]
	public void LevelHintShowsItsArrowWhileThePlayerPassesIt()
	{
		RunDriver.StartRun(m_dir);
		RunUntil(() => Game.GetInstance().FnishStartRoad, 1000);
		PlaceHint(2);
		RunUntil(() => GuidePanel.m_bHaveInstance && Guide("Spr_left").activeSelf, 300);
		Assert.Equal(1f, Time.timeScale);
		RunUntil(() => !Guide("Spr_left").activeSelf, 300);

		Data.m_missionData.SetStarsInfo(2, 1);
		OpGuideItem quiet = PlaceHint(0);
		Vector3 at = quiet.transform.position;
		RunUntil(() => Vector3.Dot(PlayerControl.Pc.Player.position - at, PlayerControl.Pc.Player.forward) > 3f, 300);
		Assert.False(Guide("Spr_up").activeSelf);
	}

	// The UI guide: a new player's finger goes to the Forest map's unlock button, then to the back button, each shown
	// only while its screen is on top; the tap on that back button ends the guide and goes to the hub, where the gift
	// packs that the guide held back open; the guide stays over in the next launch.
	[Fact]
	public void UiGuideLeadsANewPlayerThroughTheMapAndEnds()
	{
		StartToHub(m_dir);
		Assert.True(Data.m_uiGuideData.GetIsGuide());
		Click("CharacterListPanel/Panel1/MapButton");
		EngineLoop.Step();
		GameObject finger = GameObject.Find("Spr_GuideFindger");
		Assert.NotNull(finger);
		Transform unlock = finger.transform.parent;
		Assert.Equal("BarBtn_UnLock", unlock.name);
		Assert.NotNull(unlock.GetComponent<UIGuideBtn>());

		// Another screen on top hides the finger; back on the map it shows again.
		UIManager.getInstance().activePanel("NotYetPanel");
		Assert.False(finger.activeSelf);
		UIManager.getInstance().activePanel("NotYetPanel", false);
		UIManager.getInstance().activePanel("MapListPanel");
		Assert.True(finger.activeSelf);

		unlock.SendMessage("OnClick");
		Assert.Equal(1, Data.m_uiGuideData.m_nStepIndex);
		// Too few diamonds for the unlock: the resource pack opens over the map (the guide holds back only the packs
		// that are not asked for); the player closes it.
		Assert.False(finger.activeSelf);
		Click("PackagePanel/Btn_close");
		Assert.Same(Obj("MapListPanel/MoneyPanel/Btn_Back").transform, finger.transform.parent);
		Assert.True(finger.activeSelf);
		Click("MapListPanel/MoneyPanel/Btn_Back");
		Assert.False(Data.m_uiGuideData.GetIsGuide());
		Assert.False(finger.activeSelf);
		Assert.True(CharacterListPanel.instance.gameObject.activeInHierarchy);
		Click("CharacterListPanel/Panel1/GiftButton/GiftButton");
		Assert.True(Shown("PackagePanel"));
		Assert.Equal(EnPackageViewType.ResourcePackage, PackageControl.GetInstance().m_enShowType);

		StartToHub(m_dir);
		Assert.False(Data.m_uiGuideData.GetIsGuide());
	}
}
