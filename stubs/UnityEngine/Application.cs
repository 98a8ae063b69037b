// Stand-in for the Unity engine: UnityEngine.Application (plays the game's Android device).
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		static string s_PersistentDataPath;

		public static string dataPath { get; internal set; } = "";
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null) SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "unity-standin", "persistent"));
				return s_PersistentDataPath;
			}
		}
		internal static void SetPersistentDataPath(string path)
		{
			Directory.CreateDirectory(path);
			s_PersistentDataPath = path;
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { EngineLoop.RequestLevel(name); }
		public static void Quit() { EngineLoop.QuitRequested = true; }

		// On Android the file goes into persistentDataPath; the stand-in has no picture, so it writes an empty file.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename.TrimStart('/')), new byte[0]);
		}
	}
}
