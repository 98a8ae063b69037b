// Stand-in for the Unity engine: Renderer (+ MeshRenderer, SkinnedMeshRenderer, ParticleSystemRenderer), MeshFilter, Mesh,
// Material, Shader, Texture, Texture2D, LightmapSettings, LightmapData, ParticleSystem. Nothing is drawn: they hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		[NonSerialized] internal bool m_Visible;
		// A renderer draws with at least one material, as one from the editor does.
		Material[] m_Materials = new Material[] { new Material() };
		public int lightmapIndex = -1;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// Set by the visibility step: in the main camera's view as of the last frame.
		public bool isVisible { get { return m_Visible && m_Enabled && go.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }

		// The world box of the object's mesh (a unit cube when it has none).
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Mesh m = mf != null ? mf.sharedMesh : null;
				Bounds local = m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
				Transform t = transform;
				Vector3 s = t.lossyScale;
				Quaternion q = t.rotation;
				Vector3 h = local.extents;
				Vector3 ax = q * new Vector3(h.x * s.x, 0f, 0f), ay = q * new Vector3(0f, h.y * s.y, 0f), az = q * new Vector3(0f, 0f, h.z * s.z);
				Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return new Bounds(t.position + q * Vector3.Scale(local.center, s), ext * 2f);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
		public float lengthScale = 2f;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// As in Unity: the object's own copy of the shared mesh, made on first use (a new mesh if it has none).
		[NonSerialized] Mesh m_Instance;
		public Mesh mesh
		{
			get
			{
				if (m_Instance == null || m_Instance != sharedMesh)
				{
					m_Instance = sharedMesh != null ? (Mesh)Instantiate(sharedMesh) : new Mesh();
					sharedMesh = m_Instance;
				}
				return m_Instance;
			}
			set { sharedMesh = m_Instance = value; }
		}
	}

	public class Mesh : Object
	{
		public Vector2[] uv2 = new Vector2[0];
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);

		public Mesh() { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public Shader() { }

		// Every shader name is known (the stand-in has no shader list); one object per name.
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;

		public Material() { name = "Default-Diffuse"; shader = Shader.Find("Diffuse"); }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	// A blank picture of its size; image bytes are taken as they are, never decoded.
	public class Texture2D : Texture
	{
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	// Play state only; a system that does not loop stops by itself when its duration has passed.
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		// Playing from its creation when playOnAwake, else from its first Play.
		[NonSerialized] bool m_Playing = true, m_Paused, m_Played;
		[NonSerialized] float m_Start = Time.time;

		public bool isPlaying { get { return m_Playing && !m_Paused && (playOnAwake || m_Played) && (loop || Time.time - m_Start < duration); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (!m_Paused || !m_Playing) m_Start = Time.time;
			m_Playing = true; m_Paused = false; m_Played = true;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_Playing = false; m_Paused = false;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
		}

		List<ParticleSystem> Children()
		{
			var list = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true));
			list.Remove(this);
			return list;
		}
	}
}
