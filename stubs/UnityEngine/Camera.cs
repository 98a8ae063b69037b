// Stand-in for the Unity engine: UnityEngine.Camera (plain perspective/orthographic projection, no drawing) and the
// per-frame visibility step: OnBecameVisible/OnBecameInvisible for renderers entering or leaving the main camera's
// view, and OnMouseDown/OnMouseUp for the clicks the Input queue delivers over a collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float m_Aspect = -1f;

		// The enabled camera of the first active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect
		{
			get { if (m_Aspect > 0f) return m_Aspect; Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
			set { m_Aspect = value; }
		}

		// Half extents of the view at camera-space depth z.
		void HalfSize(float z, out float hw, out float hh)
		{
			hh = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			hw = hh * aspect;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hw, hh;
			HalfSize(l.z, out hw, out hh);
			if (hh == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(0.5f + l.x / (2f * hw), 0.5f + l.y / (2f * hh), l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hw, hh;
			HalfSize(position.z, out hw, out hh);
			Vector3 l = new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z);
			return transform.position + transform.rotation * l;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		// From the near plane: through the point for a perspective camera, straight ahead for an orthographic one.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
			return new Ray(near, dir);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		// Whether a world box is in this camera's view volume (any corner or the center inside, or the camera inside the box).
		internal bool Sees(Bounds b)
		{
			if (b.Contains(transform.position)) return true;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 9; i++)
			{
				Vector3 p = i == 8 ? b.center : new Vector3((i & 1) == 0 ? mn.x : mx.x, (i & 2) == 0 ? mn.y : mx.y, (i & 4) == 0 ? mn.z : mx.z);
				Vector3 v = WorldToViewportPoint(p);
				if (v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f) return true;
			}
			return false;
		}

		// EngineLoop.VisibilityStep, after LateUpdate.
		internal static void VisibilityStep()
		{
			Camera cam = main;
			var renderers = new List<Renderer>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components)
				{
					Renderer r = c as Renderer;
					if (r != null && !r.destroyed) renderers.Add(r);
				}
			}
			foreach (Renderer r in renderers)
			{
				bool seen = cam != null && r.m_Enabled && (cam.cullingMask & (1 << r.go.layer)) != 0 && cam.Sees(r.bounds);
				if (seen == r.m_Visible || r.destroyed || !r.go.activeInHierarchy) continue;
				r.m_Visible = seen;
				r.go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
			}

			if (cam == null || Input.clicksThisFrame.Count == 0) return;
			foreach (Vector3 click in Input.clicksThisFrame.ToArray())
			{
				RaycastHit hit;
				if (!Physics.Raycast(cam.ScreenPointToRay(click), out hit, cam.farClipPlane, cam.cullingMask & Physics.DefaultRaycastLayers)) continue;
				GameObject target = hit.collider.gameObject;
				target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
