using UnityEngine;

/// <summary>
/// The scenes' root objects, as the Unity scene files would place them (the scenes are not written as Unity files).
/// </summary>
public static class HostScenes
{
	/// <summary>The start scene: the NGUI root "UI Login/Camera/Container" and the object carrying CodeUpdate, which adds Startup.</summary>
	public static void BuildStartScene()
	{
		GameObject camera = Child(new GameObject("UI Login"), "Camera");
		camera.AddComponent<Camera>();
		Child(camera, "Container");

		CodeUpdate codeUpdate = new GameObject("CodeUpdate").AddComponent<CodeUpdate>();
		codeUpdate.CodeUpdateEnable = false;
		codeUpdate.AssetBundleEnable = false;
	}

	/// <summary>MainScene: the managers the code finds there (Music with its channels), the NGUI root and the main camera.</summary>
	public static void BuildMainScene()
	{
		GameObject uiCamera = Child(new GameObject("UI Root"), "Camera");
		uiCamera.AddComponent<Camera>();
		UIManager ui = uiCamera.transform.parent.gameObject.AddComponent<UIManager>();
		ui.container = Child(uiCamera, "Container");
		ui.panels = new GameObject[0];

		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<vedioControl>().enabled = false;

		new GameObject("SceneControl").AddComponent<SceneControl>();
		GameObject music = new GameObject("Music");
		music.AddComponent<Music>();
		// The channels the code plays by type alone hold their clips; Back plays the hub's music from the start.
		foreach (string channel in new[] { "Back", "Run", "Fly", "Boss", "Bossrun", "Citie", "DragonRun" })
		{
			AudioSource source = Child(music, channel).AddComponent<AudioSource>();
			source.clip = (AudioClip)Resources.Load("music/voice_" + (channel == "Back" ? "bgm" : channel.ToLower()));
			source.loop = source.playOnAwake = channel == "Back";
		}
		GameObject sound = new GameObject("Sound");
		sound.AddComponent<Sound>();
		for (int i = 0; i < 4; i++)
		{
			Child(sound, "Sound" + i).AddComponent<AudioSource>();
		}
		new GameObject("ObjectPool").AddComponent<ObjectPool>();
		new GameObject("GameSceneControl").AddComponent<GameSceneControl>();
		new GameObject("StarMgr").AddComponent<StarMgr>();
		new GameObject("DataEyeSDK").AddComponent<DataEyeSDK>();
		GameObject startPanel = new GameObject("StartPanel");
		Child(startPanel, "Texture").AddComponent<UITexture>();
		startPanel.AddComponent<StartPanel>();
		new GameObject(SdkMgr.ObjectName).AddComponent<SdkMgr>();
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
