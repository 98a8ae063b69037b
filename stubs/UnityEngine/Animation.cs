// Stand-in for the Unity engine: legacy Animation, AnimationState, AnimationClip, Animator and their enums. Nothing is
// posed; states keep time (scaled game time) so that IsPlaying/isPlaying, queued clips and animation events go on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		internal Animation m_Owner;
		internal bool m_Enabled;
		internal bool m_Queued;     // a copy made by CrossFadeQueued
		internal bool m_Waiting;    // queued, waiting for the others to complete
		WrapMode m_WrapMode;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float speed = 1f;
		public float time;
		public int layer;

		public float length { get { return clip.length; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; if (!value) time = 0f; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }

		internal WrapMode EffectiveWrap
		{
			get
			{
				if (m_WrapMode != WrapMode.Default) return m_WrapMode;
				if (clip.wrapMode != WrapMode.Default) return clip.wrapMode;
				return m_Owner.wrapMode == WrapMode.Default ? WrapMode.Once : m_Owner.wrapMode;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		// The clip table comes from the prefab file (Unity keeps it in the model asset), parsed on first use:
		// "name:length[:loop];name2:length2" with lengths in seconds; the first clip is the default one.
		public string clips;
		// Animation events, also from the prefab file: "clip:time:Method[:arg];..." (arg an int, a float or a string),
		// sent to the object's scripts when the clip's time passes that point.
		public string events;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		[NonSerialized] List<AnimationState> m_States;
		[NonSerialized] List<AnimationState> m_Queue = new List<AnimationState>();
		[NonSerialized] List<string[]> m_Events;
		[NonSerialized] bool m_AutoPlayed;

		void Parse()
		{
			if (m_States != null) return;
			m_States = new List<AnimationState>();
			m_Events = new List<string[]>();
			foreach (string entry in (clips ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = entry.Trim().Split(':');
				var clip = new AnimationClip { name = f[0] };
				if (f.Length > 1) float.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out clip.length);
				if (f.Length > 2 && f[2] == "loop") clip.wrapMode = WrapMode.Loop;
				m_States.Add(new AnimationState { m_Owner = this, clip = clip, name = clip.name });
			}
			foreach (string entry in (events ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = entry.Trim().Split(':');
				if (f.Length >= 3) m_Events.Add(f);
			}
		}

		// null for a clip the object does not have.
		public AnimationState this[string name]
		{
			get
			{
				Parse();
				foreach (AnimationState s in m_States) if (s.name == name) return s;
				return null;
			}
		}

		public AnimationClip clip
		{
			get { Parse(); return m_States.Count > 0 ? m_States[0].clip : null; }
		}

		IEnumerable<AnimationState> Playing()
		{
			Parse();
			foreach (AnimationState s in m_States) if (s.m_Enabled) yield return s;
			foreach (AnimationState s in m_Queue) if (s.m_Enabled) yield return s;
		}

		public bool isPlaying { get { foreach (AnimationState s in Playing()) return true; return false; } }
		public bool IsPlaying(string name)
		{
			foreach (AnimationState s in Playing()) if (s.name == name) return true;
			return false;
		}

		public bool Play() { AnimationClip c = clip; return c != null && Play(c.name); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		// An unknown clip starts nothing (Unity logs it and goes on); a clip already playing goes on from where it is.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in m_States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			m_Queue.RemoveAll(q => mode == PlayMode.StopAll || q.layer == s.layer);
			if (!s.m_Enabled) { s.time = 0f; s.m_Enabled = true; }
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }

		// A copy of the clip's state that starts when every other state has completed (CompleteOthers) or at once (PlayNow).
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return null;
			}
			var copy = new AnimationState { m_Owner = this, clip = s.clip, name = s.name, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode, m_Queued = true };
			m_Queue.Add(copy);
			if (queue == QueueMode.PlayNow || !isPlaying) copy.m_Enabled = true;
			else copy.m_Waiting = true;
			return copy;
		}

		public void Stop()
		{
			Parse();
			foreach (AnimationState s in m_States) s.enabled = false;
			m_Queue.Clear();
		}
		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) s.enabled = false;
			m_Queue.RemoveAll(q => q.name == name);
		}

		public IEnumerator GetEnumerator() { Parse(); return m_States.ToArray().GetEnumerator(); }

		// Advances the playing states by dt of game time: events, the end of clips that do not loop, then the queue.
		void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(Playing()))
			{
				float from = s.time, to = s.time + dt * s.speed, len = s.length;
				s.time = to;
				FireEvents(s, from, to);
				WrapMode w = s.EffectiveWrap;
				if (w == WrapMode.Loop || w == WrapMode.PingPong) continue;
				if (w == WrapMode.ClampForever) { if (s.time > len) s.time = len; continue; }
				if (s.speed >= 0f ? s.time >= len : s.time <= 0f)
				{
					s.enabled = false;
					if (s.m_Queued) m_Queue.Remove(s);
				}
			}
			if (!isPlaying)
			{
				AnimationState next = m_Queue.Find(q => q.m_Waiting);
				if (next != null) { next.m_Waiting = false; next.time = 0f; next.m_Enabled = true; }
			}
		}

		void FireEvents(AnimationState s, float from, float to)
		{
			if (m_Events.Count == 0 || to <= from) return;
			bool loops = s.EffectiveWrap == WrapMode.Loop || s.EffectiveWrap == WrapMode.PingPong;
			foreach (string[] e in m_Events)
			{
				float at;
				if (e[0] != s.name || !float.TryParse(e[1], NumberStyles.Float, CultureInfo.InvariantCulture, out at)) continue;
				bool crossed = loops && s.length > 0f
					? Math.Floor((to - at) / s.length) > Math.Floor((from - at) / s.length)
					: from < at && at <= to || from == 0f && at == 0f;
				if (!crossed || destroyed || !go.activeInHierarchy) continue;
				object arg = null;
				if (e.Length > 3)
				{
					int i; float f;
					if (int.TryParse(e[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) arg = i;
					else if (float.TryParse(e[3], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) arg = f;
					else arg = e[3];
				}
				go.SendMessage(e[2], arg, SendMessageOptions.DontRequireReceiver);
			}
		}

		// EngineLoop.VisibilityStep: every enabled Animation of an active scene object (playAutomatically starts the default clip once).
		internal static void StepAll()
		{
			var list = new List<Animation>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Animation a = c as Animation;
					if (a != null && !a.destroyed && a.m_Enabled) list.Add(a);
				}
			}
			float dt = Time.deltaTime;
			foreach (Animation a in list)
			{
				if (a.destroyed) continue;
				if (!a.m_AutoPlayed)
				{
					a.m_AutoPlayed = true;
					if (a.playAutomatically && !a.isPlaying) { a.Play(); continue; }
				}
				a.Advance(dt);
			}
		}
	}

	public class Animator : Behaviour
	{
		public AnimatorCullingMode cullingMode;
	}
}
