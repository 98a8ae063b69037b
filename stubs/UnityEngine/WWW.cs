// Stand-in for the Unity engine: UnityEngine.WWW (file:// and the APK's jar: URLs read Assets/, http(s) a real request).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;
		AssetBundle m_Bundle;
		Texture2D m_Texture;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				Task.Run(async () =>
				{
					try
					{
						using (HttpResponseMessage r = await http.GetAsync(url))
						{
							m_Bytes = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
					}
					catch (Exception e) { m_Error = e.Message; }
					finally { m_Done = true; }
				});
				return;
			}
			string path = LocalPath(url);
			try { m_Bytes = File.ReadAllBytes(path); }
			catch (Exception) { m_Error = "Couldn't open file " + path; }
			m_Done = true;
		}

		// jar:file://<dataPath>!/assets/<p> is the APK's assets, i.e. <dataPath>/StreamingAssets/<p>.
		static string LocalPath(string url)
		{
			int jar = url.IndexOf("!/assets/", StringComparison.Ordinal);
			if (url.StartsWith("jar:", StringComparison.Ordinal) && jar >= 0)
				return Path.Combine(Application.dataPath, "StreamingAssets", url.Substring(jar + "!/assets/".Length));
			if (url.StartsWith("file://", StringComparison.Ordinal)) return url.Substring("file://".Length);
			return url;
		}

		internal static string Decode(byte[] b)
		{
			if (b == null) return "";
			int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, skip, b.Length - skip);
		}

		public bool isDone { get { return m_Done; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? Decode(m_Bytes) : ""; } }
		public Texture2D texture
		{
			get
			{
				// The texture is a blank asset from Resources.NewAsset and is not decoded from the
				// bytes, unlike Unity, which builds it from the downloaded image.
				if (m_Texture == null && m_Done && m_Error == null) m_Texture = (Texture2D)Resources.NewAsset(typeof(Texture2D));
				return m_Texture;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Done && m_Error == null) m_Bundle = AssetBundle.CreateFromMemoryImmediate(m_Bytes);
				return m_Bundle;
			}
		}

		// A silent clip (the stand-in plays no sound).
		public AudioClip GetAudioClip(bool threeD)
		{
			if (!m_Done || m_Error != null) return null;
			var clip = (AudioClip)Resources.NewAsset(typeof(AudioClip));
			clip.name = Path.GetFileNameWithoutExtension(url);
			return clip;
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps the bundle in
		/// its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { }
	}
}
