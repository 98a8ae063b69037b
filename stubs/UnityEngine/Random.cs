// Stand-in for the Unity engine: UnityEngine.Random (seeded anew at each start, EngineLoop.Reset, as Unity seeds it at
// each launch; a test that needs a known sequence sets seed itself).
namespace UnityEngine
{
	public static class Random
	{
		static int s_Seed;
		static System.Random s_Rng;

		static Random() { Reseed(); }

		internal static void Reseed() { seed = new System.Random().Next(); }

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
