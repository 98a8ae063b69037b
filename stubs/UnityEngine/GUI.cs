// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle); nothing is drawn, and a
// layout label is written to the log when its text changes (the console host's screen).
namespace UnityEngine
{
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1 }

	public class GUIStyle
	{
		public int fontSize { get; set; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; } = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}

	public static class GUILayout
	{
		static string s_LastLabel;

		public static void Label(string text, params GUILayoutOption[] options)
		{
			if (text == s_LastLabel) return;
			s_LastLabel = text;
			Debug.Log("GUI: " + text);
		}
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
