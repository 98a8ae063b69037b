// Stand-in for the Unity engine: UnityEngine.Input, Touch, TouchPhase, KeyCode. Input comes from a queue that the
// host or a test fills; what is queued takes effect on the next frame and lasts that frame (one touch per frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly List<KeyCode> pendingKeys = new List<KeyCode>(), keys = new List<KeyCode>();
		static readonly Queue<Touch> pendingTouches = new Queue<Touch>();
		static readonly List<Touch> touches = new List<Touch>();
		static readonly List<Vector3> pendingClicks = new List<Vector3>();
		// Mouse/tap clicks of this frame in screen coordinates (the physics stand-in turns them into OnMouseUp).
		internal static readonly List<Vector3> clicksThisFrame = new List<Vector3>();
		static Vector2 lastTouch;

		public static Vector3 acceleration { get; set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void EnqueueKeyDown(KeyCode key) { pendingKeys.Add(key); }
		public static void EnqueueClick(Vector3 screenPosition) { pendingClicks.Add(screenPosition); }
		// One frame with finger 0 at position in the given phase.
		public static void EnqueueTouch(Vector2 position, TouchPhase phase)
		{
			pendingTouches.Enqueue(new Touch { position = position, phase = phase, deltaPosition = phase == TouchPhase.Began ? Vector2.zero : position - lastTouch, deltaTime = Time.Step, tapCount = 1 });
			lastTouch = position;
		}
		// A swipe over three frames: Began at from, Moved at to, Ended at to.
		public static void EnqueueSwipe(Vector2 from, Vector2 to)
		{
			EnqueueTouch(from, TouchPhase.Began);
			EnqueueTouch(to, TouchPhase.Moved);
			EnqueueTouch(to, TouchPhase.Ended);
		}

		internal static void NextFrame()
		{
			keys.Clear(); keys.AddRange(pendingKeys); pendingKeys.Clear();
			touches.Clear(); if (pendingTouches.Count > 0) touches.Add(pendingTouches.Dequeue());
			clicksThisFrame.Clear(); clicksThisFrame.AddRange(pendingClicks); pendingClicks.Clear();
		}

		internal static void Reset()
		{
			pendingKeys.Clear(); keys.Clear(); pendingTouches.Clear(); touches.Clear();
			pendingClicks.Clear(); clicksThisFrame.Clear();
			acceleration = Vector3.zero; lastTouch = Vector2.zero;
		}
	}
}
