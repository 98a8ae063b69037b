// Stand-in for the Unity engine: UnityEngine.Resources (Assets/Resources/<path>.<ext>; null when no such file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				Object asset = LoadFile(file);
				if (asset == null) continue;
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
				var go = asset as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
				{
					Component c = go.GetComponent(systemTypeInstance);
					if (c != null) return c;
				}
			}
			return null;
		}

		// The same file gives the same asset object, as in Unity.
		static Object LoadFile(string file)
		{
			Object asset;
			if (cache.TryGetValue(file, out asset) && asset) return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".prefab": asset = Prefab.Build(File.ReadAllLines(file), name); break;
				case ".xml": case ".txt": case ".bytes": case ".json": case ".csv":
					asset = new TextAsset(File.ReadAllBytes(file)); break;
				case ".png": case ".jpg": case ".jpeg": case ".exr": case ".tga": case ".psd":
					// An image gives a blank 2x2 Texture2D whatever the file's real size, unlike
					// Unity, which imports the picture.
					asset = NewAsset(typeof(Texture2D)); break;
				case ".ogg": case ".mp3": case ".wav": asset = NewAsset(typeof(AudioClip)); break;
				case ".mat": asset = NewAsset(typeof(Material)); break;
				case ".shader": asset = NewAsset(typeof(Shader)); break;
				default: return null;
			}
			asset.name = name;
			cache[file] = asset;
			return asset;
		}

		// A blank asset of a stand-in type (parameterless constructor, public or not, else width/height 2x2).
		internal static Object NewAsset(Type t)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			ConstructorInfo c = t.GetConstructor(all, null, Type.EmptyTypes, null);
			if (c != null) return (Object)c.Invoke(null);
			c = t.GetConstructor(all, null, new[] { typeof(int), typeof(int) }, null);
			if (c != null) return (Object)c.Invoke(new object[] { 2, 2 });
			return (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>
		/// Empty in this stub, so nothing is freed; Unity unloads the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		/// <summary>
		/// Returns an operation at once and frees nothing; Unity unloads assets that are no longer
		/// referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void ClearCache() { cache.Clear(); }
	}
}
