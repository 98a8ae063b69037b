// Stand-in for the Unity engine: UnityEngine.GameObject (components, activation, Find, SendMessage by reflection).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool inScene;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }

		// scene: a scene object (else a prefab template, never awoken).
		internal GameObject(string name, bool scene)
		{
			m_Name = name;
			inScene = scene;
			m_Transform = new Transform();
			m_Transform.go = this;
			m_Components.Add(m_Transform);
			if (scene) EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, whereas Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is accepted as a layer in this stub, whereas Unity logs an error for a value
		/// outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.go.m_ActiveSelf) return false; return true; }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			EngineLoop.Activate(this);
		}

		internal static Component CreateComponent(Type type, GameObject go)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour && go.inScene) EngineLoop.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return m_Transform;
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			Component c = CreateComponent(componentType, this);
			if (c is MonoBehaviour) EngineLoop.Refresh((MonoBehaviour)c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			var r = new List<T>();
			foreach (Component c in m_Components) if (c is T && !c.destroyed) r.Add((T)c);
			return r.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> into, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.destroyed) { into.Add(c); if (firstOnly) return; }
			foreach (Transform t in m_Transform.m_Children)
			{
				t.go.CollectInChildren(type, includeInactive, into, firstOnly);
				if (firstOnly && into.Count > 0) return;
			}
		}
		public Component GetComponentInChildren(Type type)
		{
			var r = new List<Component>();
			CollectInChildren(type, false, r, true);
			return r.Count > 0 ? r[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var r = new List<Component>();
			CollectInChildren(type, includeInactive, r, false);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			Component[] a = GetComponentsInChildren(typeof(T), includeInactive);
			var r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)a[i];
			return r;
		}

		// Unity 4 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		bool Broadcast(string methodName, object parameter)
		{
			bool any = Deliver(methodName, parameter);
			foreach (Transform t in m_Transform.m_Children.ToArray()) any |= t.go.Broadcast(methodName, parameter);
			return any;
		}

		// Messages go to every MonoBehaviour of an active object (disabled ones too), as in Unity.
		internal bool Deliver(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in m_Components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (EngineLoop.FindMethod(mb.GetType(), methodName, true) == null) continue;
				any = true;
				EngineLoop.Call(mb, methodName, value, true);
			}
			return any;
		}

		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in EngineLoop.objects) if (!go.destroyed && go.m_Name == name && go.activeInHierarchy) return go;
				return null;
			}
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = path.Substring(0, slash), rest = path.Substring(slash + 1);
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || go.m_Name != first || (rooted && go.m_Transform.m_Parent != null)) continue;
				Transform t = go.m_Transform.Find(rest);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.objects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineLoop.objects.FindAll(go => !go.destroyed && go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}
}
