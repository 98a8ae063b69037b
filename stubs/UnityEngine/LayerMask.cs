// Stand-in for the Unity engine: UnityEngine.LayerMask (the project's layer names as a small table).
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers, and "2D UI": layer 9, the one the game's UI camera draws (cullingMask 512 = 1 << 9).
		static readonly string[] s_Names = new string[32];

		static LayerMask()
		{
			s_Names[0] = "Default";
			s_Names[1] = "TransparentFX";
			s_Names[2] = "Ignore Raycast";
			s_Names[4] = "Water";
			s_Names[5] = "UI";
			s_Names[9] = "2D UI";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < s_Names.Length; i++)
				if (s_Names[i] != null && s_Names[i] == layerName) return i;
			return -1;
		}
	}
}
