// Stand-in for the Unity engine: UnityEngine.Random (fixed default seed, set again by EngineLoop.Reset, so runs repeat).
namespace UnityEngine
{
	public static class Random
	{
		internal const int DefaultSeed = 12345;
		static int s_Seed = DefaultSeed;
		static System.Random s_Rng = new System.Random(DefaultSeed);

		public static int seed
		{
			get { return s_Seed; }
			set { s_Seed = value; s_Rng = new System.Random(value); }
		}

		// Upper bound exclusive; min returned when max <= min (as Unity does).
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return s_Rng.Next(min, max);
		}
	}
}
