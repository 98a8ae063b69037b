using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The start scene's CodeUpdate adds Startup, which checks the update server stand-in, loads
// ResourceDependencies and loads MainScene, whose SceneControl.Awake reads SceneConfig.
public class StartTests : IDisposable
{
	readonly string persistent = GameProcess.NewSaveFolder();
	readonly string server = Path.Combine(Path.GetTempPath(), "start-server-" + Guid.NewGuid().ToString("N"));

	public StartTests()
	{
		Launch();
	}

	// A launch of the program on this save folder, MainScene's root objects registered as the host does.
	void Launch()
	{
		GameProcess.Restart(persistent);
		EngineLoop.RegisterScene("MainScene", HostScenes.BuildMainScene);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_RES_URL", null);
		if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
		if (Directory.Exists(server)) Directory.Delete(server, true);
	}

	// A copy of the update server stand-in, with its version.txt set to the newest resource version.
	void ServeVersion(string version)
	{
		Directory.CreateDirectory(server);
		string standIn = Path.GetFullPath(Path.Combine(Application.dataPath, "..", "stubs", "UpdateServer"));
		foreach (string f in Directory.GetFiles(standIn)) File.Copy(f, Path.Combine(server, Path.GetFileName(f)));
		File.WriteAllText(Path.Combine(server, "version.txt"), version);
		Environment.SetEnvironmentVariable("GAME_RES_URL", "file://" + server);
	}

	static void RunToMainScene()
	{
		HostScenes.BuildStartScene();
		for (int i = 0; i < 300 && Application.loadedLevelName != "MainScene"; i++) EngineLoop.Step();
		EngineLoop.Run(5);
	}

	static void AssertMainSceneStarted()
	{
		Assert.Equal("MainScene", Application.loadedLevelName);
		GameObject sceneControl = GameObject.Find("SceneControl");
		Assert.NotNull(sceneControl);
		Assert.Same(sceneControl.GetComponent<SceneControl>(), SceneControl.Instance);
		Assert.NotEmpty(ConfigGenetic.GetInstance().GetScenes());
		Assert.NotEmpty(ResourceDependenciesHandler.Entrys);
	}

	[Fact]
	public void NewerResourceVersionIsDownloadedUnzippedAndRecordedBeforeMainScene()
	{
		ServeVersion("1");

		RunToMainScene();

		Assert.True(File.Exists(Path.Combine(persistent, "StreamingAssets", "dat", "ResourceDependencies.xml")));
		Assert.Equal("1", File.ReadAllText(Path.Combine(persistent, "AssetBundles - version.txt")).Trim());
		AssertMainSceneStarted();

		// The next launch reads the recorded version and downloads nothing again.
		Launch();
		Assert.DoesNotContain("UPDATE RES TO", GameProcess.LogOf(RunToMainScene));
		AssertMainSceneStarted();
	}

	[Fact]
	public void NoNewerVersionGoesStraightToMainScene()
	{
		RunToMainScene();

		Assert.False(File.Exists(Path.Combine(persistent, "AssetBundles - version.txt")));
		AssertMainSceneStarted();

		// A phone whose language writes a decimal comma reads the server's apk_version.txt (1.0) alike.
		Launch();
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { RunToMainScene(); }
		finally { CultureInfo.CurrentCulture = culture; }
		AssertMainSceneStarted();
	}

	[Fact]
	public void UnreachableUpdateServerStillLoadsMainScene()
	{
		Environment.SetEnvironmentVariable("GAME_RES_URL", "file://" + server);

		RunToMainScene();

		AssertMainSceneStarted();
	}
}
