// Stand-in for the Unity engine: UnityEngine.Time (a fixed step of 1/30 s per frame, so runs repeat exactly).
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;
		static float s_TimeScale = 1f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0f ? 0f : value; } }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Step * s_TimeScale;
			time += deltaTime;
			realtimeSinceStartup += Step;
		}

		internal static void Reset()
		{
			deltaTime = 0f; time = 0f; realtimeSinceStartup = 0f; frameCount = 0;
			s_TimeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}
}
