using UnityEngine;
using Xunit;

// The stand-in engine's frame loop driving the game's own MonoBehaviours: Awake/Start, Invoke and coroutines on
// scaled time, prefab loading with Instantiate, and Application.LoadLevel of a registered scene.
public class EngineTests
{
	public EngineTests()
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-tests-" + System.Guid.NewGuid().ToString("N"));
		EngineLoop.SetPersistentDataPath(dir);
	}

	[Fact]
	public void PrefabInstanceIsAwokenAtInstantiateAndStartedOnTheNextFrame()
	{
		GameObject template = Resources.Load("Panel/StartLoadingPanel") as GameObject;
		GameObject panel = Object.Instantiate(template) as GameObject;

		Assert.Same(panel.GetComponent<StartLoadingPanel>(), StartLoadingPanel.instance);
		EngineLoop.Step();
		StartLoadingPanel.instance.ShowLoadingProgress(1, 4, "正在检查资源...");

		Assert.Equal(0.25f, panel.transform.Find("LoadingBg").GetComponent<UISlider>().value);
		Assert.Equal("正在检查资源...", panel.transform.Find("Label").GetComponent<UILabel>().text);
		Assert.NotEqual(0.25f, template.transform.Find("LoadingBg").GetComponent<UISlider>().value);
	}

	[Fact]
	public void InstantiateRepointsReferencesIntoTheCopy()
	{
		Screen.width = 640;
		Screen.height = 1136;
		var ui = new GameObject("UI Root");
		var container = new GameObject("Container");
		container.transform.parent = ui.transform;
		ui.SetActive(false);
		UIManager original = ui.AddComponent<UIManager>();
		original.container = container;
		original.panels = new GameObject[0];

		var copy = (GameObject)Object.Instantiate(ui);
		copy.SetActive(true);
		UIManager manager = copy.GetComponent<UIManager>();
		Assert.Same(copy.transform.Find("Container").gameObject, manager.container);
		Assert.Same(manager, UIManager.getInstance());
		EngineLoop.Step();

		Assert.Equal(640f / 1136f / (640f / 960f), manager.container.transform.localScale.x, 4);
		Assert.Equal(1f, container.transform.localScale.x);
	}

	[Fact]
	public void InvokeRunsOnScaledTime()
	{
		var go = new GameObject("Spring");
		go.transform.localScale = new Vector3(2, 2, 2);
		SpringItem spring = go.AddComponent<SpringItem>();
		EngineLoop.Step();
		go.transform.localScale = new Vector3(5, 5, 5);

		spring.OnBecomeNormalScale();
		Time.timeScale = 0f;
		EngineLoop.Run(30);
		Assert.Equal(5f, go.transform.localScale.x);
		Time.timeScale = 1f;
		EngineLoop.Run(14);
		Assert.Equal(5f, go.transform.localScale.x);
		EngineLoop.Run(2);
		Assert.Equal(2f, go.transform.localScale.x);
	}

	[Fact]
	public void CoroutineWaitsFramesThenSeconds()
	{
		var pool = new GameObject("ObjectPool");
		pool.AddComponent<ObjectPool>();
		var road = new GameObject("Road");
		var arrow = new GameObject("MapArrow");
		arrow.transform.parent = road.transform;
		new GameObject("Arrow").transform.parent = arrow.transform;
		arrow.transform.Find("Arrow").gameObject.AddComponent<NewMapArrow>();

		EngineLoop.Run(2);
		Assert.Same(road.transform, arrow.transform.parent);
		EngineLoop.Step();
		Assert.Null(arrow.transform.parent);
		EngineLoop.Run(30);
		Assert.True(arrow.activeSelf);
		EngineLoop.Run(31);

		Assert.False(arrow.activeSelf);
		Assert.Same(pool.transform, arrow.transform.parent);
		Assert.Same(arrow, ObjectPool.GetInstance().Get("MapArrow"));
	}

	[Fact]
	public void LoadLevelAtTheFrameEndReplacesTheSceneButKeepsDontDestroyOnLoad()
	{
		EngineLoop.RegisterScene("Start", () =>
		{
			new GameObject("ObjectPool").AddComponent<ObjectPool>();
			new GameObject("Exit").AddComponent<GoNext>();
		});
		EngineLoop.RegisterScene("MainScene", () => new GameObject("Main Camera").tag = "MainCamera");
		Application.LoadLevel("Start");
		var keeper = new GameObject("Music");
		Object.DontDestroyOnLoad(keeper);
		EngineLoop.Step();
		var parked = new GameObject("Obstacle");
		ObjectPool.GetInstance().Add("Obstacle", parked);
		GameObject exit = GameObject.Find("Exit");

		var player = new GameObject("playerBody").AddComponent<BoxCollider>();
		exit.SendMessage("OnTriggerEnter", player);
		Assert.Equal("Start", Application.loadedLevelName);
		EngineLoop.Step();

		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.True(exit == null);
		Assert.True(parked == null);
		Assert.NotNull(GameObject.FindWithTag("MainCamera"));
		Assert.True(keeper != null);
	}
}
