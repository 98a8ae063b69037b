using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// What the tests share: a new launch of the program (the game's static state as a fresh process has it, the
/// stand-in engine reset, a save folder of the test's own), the start as host/ plays it, frames and clicks.
/// </summary>
public static class GameProcess
{
	/// <summary>A fresh temp folder for persistentDataPath.</summary>
	public static string NewSaveFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// A new launch over saveFolder: the stand-in engine reset with Application.dataPath on Assets/ and saveFolder as
	/// persistentDataPath and Random at a known seed, then every static field of the game's own classes as a new process has it (back to its
	/// default and its class's static initializer run again: singletons gone, flags and caches new). Billing unpaid.
	/// </summary>
	public static void Restart(string saveFolder)
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		EngineLoop.SetPersistentDataPath(saveFolder);
		// The engine seeds Random anew at each launch; the tests play one known sequence (daily quests, draws, props).
		UnityEngine.Random.seed = 12345;
		foreach (Type t in typeof(SceneControl).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) RunInitializer(t.TypeInitializer);
		}
	}

	// The runtime runs a class's static initializer once per process; a new launch runs it again.
	static unsafe void RunInitializer(ConstructorInfo initializer)
	{
		((delegate*<void>)initializer.MethodHandle.GetFunctionPointer())();
	}

	/// <summary>Restart, then the start scene as host/ builds it, run until the hub (CharacterListPanel) is open.</summary>
	public static void StartToHub(string saveFolder)
	{
		Restart(saveFolder);
		EngineLoop.RegisterScene("MainScene", HostScenes.BuildMainScene);
		HostScenes.BuildStartScene();
		RunUntil(() =>
		{
			vedioControl video = UnityEngine.Object.FindObjectOfType<vedioControl>();
			if (video != null && video.enabled && Input.touchCount == 0) Input.EnqueueTouch(Vector2.zero, TouchPhase.Ended);
			return CharacterListPanel.instance != null && CharacterListPanel.instance.gameObject.activeInHierarchy;
		}, 2000);
	}

	/// <summary>Steps frames until done() holds; fails the test after maxFrames.</summary>
	public static void RunUntil(Func<bool> done, int maxFrames = 1000)
	{
		for (int i = 0; i < maxFrames && !done(); i++) EngineLoop.Step();
		Assert.True(done(), "not reached in " + maxFrames + " frames");
	}

	/// <summary>A tap on the NGUI object at path (a GameObject.Find path): the message OnClick, as NGUI's camera sends it.</summary>
	public static void Click(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no object " + path);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		EngineLoop.Step();
	}

	/// <summary>StartToHub, then the hub's first frames, until its money bar (AddMoneyPanel adds it on its first frame) and the centred character's details are in.</summary>
	public static void ToHub(string saveFolder)
	{
		StartToHub(saveFolder);
		EngineLoop.Run(3);
		RunUntil(() => Shown("CharacterListPanel/MoneyPanel/Sprite") && Text("CharacterListPanel/Panel1/CharacterSprite/CharacterMsg/Sprite/CName") != "", 30);
	}

	/// <summary>Restart, then the launch up to the save being read (SceneControl's Awake loads the scene table the save needs).</summary>
	public static DataAI Relaunch(string saveFolder)
	{
		Restart(saveFolder);
		new GameObject("SceneControl").AddComponent<SceneControl>();
		GameDataManager.getInstance().Load();
		return Data;
	}

	public static DataAI Data { get { return DataManager.instance.dataAI; } }

	/// <summary>The active object at path (a GameObject.Find path); fails the test when there is none.</summary>
	public static GameObject Obj(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no object " + path);
		return go;
	}

	public static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }

	public static bool Shown(string path) { return GameObject.Find(path) != null; }

	public static GameObject Panel(string name) { return UIManager.getInstance().GetUIByName(name); }

	public static GameObject Guide(string child) { return GuidePanel.GetInstance().transform.Find(child).gameObject; }

	/// <summary>What act writes to the log (the stand-in's Debug writes to standard output).</summary>
	public static string LogOf(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { act(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	/// <summary>Frames with a little wall-clock time between them, for the answers of the rank server stand-in.</summary>
	public static void WaitFor(Func<bool> done)
	{
		RunUntil(() => { System.Threading.Thread.Sleep(2); return done(); }, 1500);
	}

	/// <summary>A free local port for the rank server stand-in.</summary>
	public static int FreePort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}
