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
	/// persistentDataPath, then every static field of the game's own classes as a new process has it (back to its
	/// default and its class's static initializer run again: singletons gone, flags and caches new). Billing unpaid.
	/// </summary>
	public static void Restart(string saveFolder)
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		EngineLoop.SetPersistentDataPath(saveFolder);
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
}
