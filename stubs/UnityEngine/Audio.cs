// Stand-in for the Unity engine: AudioSource, AudioClip, AudioRolloffMode. No sound is made: a source holds its
// play state, which ends by itself when a clip that does not loop has had its length of (unscaled) time; a source
// with playOnAwake starts its clip when its object first becomes active in the scene.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

	public class AudioClip : Object
	{
		public float length;

		public AudioClip() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float panLevel = 1f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

		[NonSerialized] bool m_Playing, m_Paused;
		[NonSerialized] float m_Start;
		[NonSerialized] int m_StartFrame;
		[NonSerialized] bool m_Awoken;

		// Playing from Play until Stop, or until the clip's length has passed for a clip that does not loop
		// (at least for the frame Play was called in); a disabled or inactive source plays nothing.
		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused || clip == null || !enabled || !gameObject.activeInHierarchy) return false;
				if (loop || Time.frameCount == m_StartFrame) return true;
				return Time.realtimeSinceStartup - m_Start < clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			}
		}

		internal void Awaken()
		{
			if (m_Awoken || !gameObject.activeInHierarchy) return;
			m_Awoken = true;
			if (playOnAwake && clip != null) Play();
		}

		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			if (!(m_Paused && m_Playing)) { m_Start = Time.realtimeSinceStartup; m_StartFrame = Time.frameCount; }
			m_Playing = true;
			m_Paused = false;
		}
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Pause() { m_Paused = true; }
	}
}
