using UnityEngine;

/// <summary>
/// this class is the Tool Class
/// </summary>
public class RennoliaTest : MonoBehaviour {
	
	public RennoliaTest() {}
	
	static RennoliaTest Ins = null;
	/// <summary>
	/// Creates a GameObject named "Rennolia" on first call and returns the same component afterwards.
	/// </summary>
	public static RennoliaTest GetIns()
	{
		if (Ins == null) {
			GameObject obj = new GameObject("Rennolia");
			Ins = obj.AddComponent<RennoliaTest>();
		}
		return Ins;
	}
}
