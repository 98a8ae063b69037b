// Stand-in for the Unity engine: Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider, Rigidbody, ForceMode, Collision.
// Shapes are plain: a box (capsule, mesh bounds) turned with its transform for raycasts and as its world
// axis-aligned bounds for overlaps; a sphere is a sphere.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_Parent)
				{
					Rigidbody rb = t.go.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal bool live { get { return !destroyed && m_Enabled && go != null && !go.destroyed && go.inScene && go.activeInHierarchy; } }

		// Local box (center, half size) in the collider's own space; spheres override IsSphere.
		internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.one * 0.5f; }
		internal virtual bool IsSphere(out Vector3 worldCenter, out float radius) { worldCenter = Vector3.zero; radius = 0f; return false; }

		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// World center, rotation and half size of the box.
		internal void WorldBox(out Vector3 center, out Quaternion rot, out Vector3 half)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale, c, h;
			LocalBox(out c, out h);
			rot = t.rotation;
			center = t.position + rot * Vector3.Scale(c, s);
			half = Vector3.Scale(h, Abs(s));
		}

		public Bounds bounds
		{
			get
			{
				Vector3 c; float r;
				if (IsSphere(out c, out r)) return new Bounds(c, Vector3.one * (2f * r));
				Quaternion q; Vector3 h;
				WorldBox(out c, out q, out h);
				Vector3 ax = Abs(q * new Vector3(h.x, 0f, 0f)), ay = Abs(q * new Vector3(0f, h.y, 0f)), az = Abs(q * new Vector3(0f, 0f, h.z));
				return new Bounds(c, (ax + ay + az) * 2f);
			}
		}

		// Unity does not report a collider whose inside holds the ray's origin.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 c; float r, dist;
			if (IsSphere(out c, out r))
			{
				Vector3 oc = ray.origin - c;
				float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
				if (cc <= 0f) return false;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				dist = -b - (float)Math.Sqrt(disc);
				if (dist < 0f || dist > maxDistance) return false;
				hitInfo.m_Point = ray.GetPoint(dist);
				hitInfo.m_Normal = (hitInfo.m_Point - c).normalized;
			}
			else
			{
				Quaternion q; Vector3 h;
				WorldBox(out c, out q, out h);
				Quaternion inv = Quaternion.Inverse(q);
				Ray local = new Ray(inv * (ray.origin - c), inv * ray.direction);
				Bounds box = new Bounds(Vector3.zero, h * 2f);
				if (box.Contains(local.origin) || !box.IntersectRay(local, out dist) || dist > maxDistance) return false;
				Vector3 lp = local.GetPoint(dist), n = Vector3.zero;
				int axis = 0; float best = -1f;
				for (int i = 0; i < 3; i++)
				{
					float f = h[i] > 0f ? Math.Abs(lp[i]) / h[i] : 1f;
					if (f > best) { best = f; axis = i; }
				}
				n[axis] = lp[axis] >= 0f ? 1f : -1f;
				hitInfo.m_Point = ray.GetPoint(dist);
				hitInfo.m_Normal = q * n;
			}
			hitInfo.m_Distance = dist;
			hitInfo.m_Collider = this;
			return true;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, cb; float ra, rb;
			bool sa = a.IsSphere(out ca, out ra), sb = b.IsSphere(out cb, out rb);
			if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
			if (sa) return b.bounds.SqrDistance(ca) <= ra * ra;
			if (sb) return a.bounds.SqrDistance(cb) <= rb * rb;
			return a.bounds.Intersects(b.bounds);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override bool IsSphere(out Vector3 worldCenter, out float r)
		{
			Transform t = transform;
			Vector3 s = t.lossyScale;
			worldCenter = t.position + t.rotation * Vector3.Scale(center, s);
			r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return true;
		}
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = Vector3.one * radius; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1; // 0 X, 1 Y, 2 Z

		// As the box around it.
		internal override void LocalBox(out Vector3 c, out Vector3 half)
		{
			c = center;
			half = Vector3.one * radius;
			half[direction] = Math.Max(height * 0.5f, radius);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		// As the bounds of its mesh (or of its MeshFilter's).
		internal override void LocalBox(out Vector3 c, out Vector3 half)
		{
			Mesh m = sharedMesh;
			if (m == null) { MeshFilter mf = GetComponent<MeshFilter>(); if (mf != null) m = mf.sharedMesh; }
			Bounds b = m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
			c = b.center;
			half = b.extents;
		}
	}

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	// Moved by Physics each frame: velocity (plus gravity if useGravity) unless kinematic.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (dt / mass); break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
	}

	// The argument of OnCollisionEnter/Exit.
	public class Collision
	{
		internal Collider m_Collider;
	}
}
