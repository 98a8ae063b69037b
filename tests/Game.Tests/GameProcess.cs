using System;
using System.Collections;
using System.Collections.Generic;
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
	static List<KeyValuePair<FieldInfo, object>> s_statics;

	/// <summary>A fresh temp folder for persistentDataPath.</summary>
	public static string NewSaveFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// A new launch over saveFolder: every static field of the game's own classes back to the value it had
	/// before the first test touched it (singletons gone, flags and caches as a new process has them), then
	/// the stand-in engine reset with Application.dataPath on Assets/. The billing stand-in answers unpaid.
	/// </summary>
	public static void Restart(string saveFolder)
	{
		EngineLoop.Reset(EngineLoop.FindRepoAssets());
		if (s_statics == null) s_statics = Snapshot();
		foreach (var pair in s_statics) pair.Key.SetValue(null, Copy(pair.Value));
		EngineLoop.SetPersistentDataPath(saveFolder);
		AndroidJavaObject.AnswerPaid = false;
		AndroidJavaObject.Calls.Clear();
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

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		var list = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(SceneControl).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) list.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
		}
		return list;
	}

	// Collections are copied, so what one launch adds to them is not there in the next.
	static object Copy(object v)
	{
		if (v is Array) return ((Array)v).Clone();
		if (v is IList || v is IDictionary)
		{
			object copy = Activator.CreateInstance(v.GetType());
			if (v is IList) foreach (object e in (IList)v) ((IList)copy).Add(e);
			else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)copy).Add(e.Key, e.Value);
			return copy;
		}
		return v;
	}
}
