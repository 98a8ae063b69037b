// Stand-in for the Unity engine: TextAsset and AssetBundle (a stand-in bundle's bytes are a plain prefab file).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public byte[] bytes { get { return m_Bytes; } }
		public string text { get { return WWW.Decode(m_Bytes); } }
	}

	public class AssetBundle : Object
	{
		Object m_MainAsset;
		AssetBundle() { }

		public Object mainAsset { get { return m_MainAsset; } }

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			var bundle = new AssetBundle();
			if (binary != null && binary.Length > 0)
				bundle.m_MainAsset = Prefab.Build(WWW.Decode(binary).Split('\n'), "AssetBundle");
			return bundle;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && m_MainAsset != null) EngineLoop.DestroyNow(m_MainAsset);
			destroyed = true;
		}
	}
}
