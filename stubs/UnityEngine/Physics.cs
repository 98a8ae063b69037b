// Stand-in for the Unity engine: UnityEngine.Physics (raycasts against the scene's colliders; each frame it moves
// rigidbodies by their velocity and sends OnTriggerEnter/Exit and OnCollisionEnter/Exit when pairs start or stop touching).
// The one collision response: a free body's solid collider that sinks into a solid collider without a rigidbody is set
// back on top of it and stops falling (a body lands on the ground; nothing bounces, slides or pushes sideways).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<long> s_IgnoredPairs = new HashSet<long>();
		static readonly bool[,] s_IgnoredLayers = new bool[32, 32];
		// Touching pairs (lower instance id first) and whether the pair is a trigger pair.
		static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();

		struct Contact { public Collider a, b; public bool trigger; }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			EngineLoop.PhysicsStep += Step;
			EngineLoop.VisibilityStep += Animation.StepAll;
			EngineLoop.VisibilityStep += Camera.VisibilityStep;
		}

		static long Key(Object a, Object b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		// The colliders of the scene's active objects.
		internal static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Collider col = c as Collider;
					if (col != null && col.m_Enabled && !col.destroyed) list.Add(col);
				}
			}
			return list;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) s_IgnoredPairs.Add(Key(collider1, collider2)); else s_IgnoredPairs.Remove(Key(collider1, collider2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
			{
				Debug.LogError("layer numbers must be between 0 and 31");
				return;
			}
			s_IgnoredLayers[layer1, layer2] = s_IgnoredLayers[layer2, layer1] = ignore;
		}

		// ---- raycasts ----

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }

		// The nearest hit among the active colliders in layerMask's layers (triggers too, as Unity 4 does).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (RaycastHit h in Cast(ray, distance, layerMask))
				if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
			return any;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			float len = d.magnitude;
			if (len < 1E-06f) { hitInfo = new RaycastHit(); return false; }
			return Raycast(new Ray(start, d), out hitInfo, len, layerMask);
		}

		static List<RaycastHit> Cast(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.go.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, distance)) hits.Add(h);
			}
			return hits;
		}

		// ---- the frame's physics step (EngineLoop.PhysicsStep, after FixedUpdate) ----

		internal static void Step()
		{
			float dt = Time.deltaTime;
			var colliders = LiveColliders();

			// Move the free rigidbodies.
			var moved = new HashSet<Rigidbody>();
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb == null || rb.isKinematic || !moved.Add(rb)) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				if (rb.drag > 0f) rb.velocity *= Math.Max(0f, 1f - rb.drag * dt);
				if (rb.velocity != Vector3.zero) go.transform.position += rb.velocity * dt;
				if (rb.velocity.y > 0f) continue;
				foreach (Collider a in colliders)
				{
					if (a.isTrigger || a.attachedRigidbody != rb) continue;
					foreach (Collider b in colliders)
					{
						if (b.isTrigger || b.attachedRigidbody != null || !Collider.Overlap(a, b)) continue;
						float lift = b.bounds.max.y - a.bounds.min.y;
						if (lift > 0f) { go.transform.position += Vector3.up * lift; rb.velocity.y = 0f; }
					}
				}
			}

			// Find the touching pairs; at least one side needs a rigidbody.
			var bodies = new Rigidbody[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) bodies[i] = colliders[i].attachedRigidbody;
			var now = new Dictionary<long, Contact>();
			for (int i = 0; i < colliders.Count; i++)
			{
				if (bodies[i] == null) continue;
				Collider a = colliders[i];
				for (int j = 0; j < colliders.Count; j++)
				{
					if (i == j || (bodies[j] != null && j < i)) continue;
					Collider b = colliders[j];
					if (bodies[j] == bodies[i] || a.go == b.go) continue;
					if (s_IgnoredLayers[a.go.layer & 31, b.go.layer & 31]) continue;
					long key = Key(a, b);
					if (now.ContainsKey(key) || s_IgnoredPairs.Contains(key) || !Collider.Overlap(a, b)) continue;
					Contact c = new Contact { trigger = a.isTrigger || b.isTrigger };
					// Solid pairs touch only when one side is a non-kinematic rigidbody.
					if (!c.trigger && bodies[i].isKinematic && (bodies[j] == null || bodies[j].isKinematic)) continue;
					if (a.GetInstanceID() < b.GetInstanceID()) { c.a = a; c.b = b; } else { c.a = b; c.b = a; }
					now.Add(key, c);
				}
			}

			Dictionary<long, Contact> before = s_Contacts;
			s_Contacts = now;
			// A pair whose collider was disabled, deactivated or destroyed is dropped without a message, as in Unity.
			foreach (var p in before)
				if (!now.ContainsKey(p.Key) && p.Value.a.live && p.Value.b.live)
					Send(p.Value, p.Value.trigger ? "OnTriggerExit" : "OnCollisionExit");
			foreach (var p in now)
				if (!before.ContainsKey(p.Key))
					Send(p.Value, p.Value.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
		}

		static void Send(Contact c, string message)
		{
			Deliver(c.a, c.b, message);
			Deliver(c.b, c.a, message);
		}

		// To the collider's object and, if it differs, to its rigidbody's object.
		static void Deliver(Collider self, Collider other, string message)
		{
			if (!self.live || !other.live) return;
			object arg = other;
			if (message.StartsWith("OnCollision")) arg = new Collision { m_Collider = other };
			self.go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.go != self.go && self.live) body.go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// EngineLoop.Reset clears the world; the physics settings go back to their defaults with it.
		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			s_IgnoredPairs.Clear();
			Array.Clear(s_IgnoredLayers, 0, s_IgnoredLayers.Length);
			s_Contacts = new Dictionary<long, Contact>();
		}
	}
}
