// Stand-in for the Unity engine: UnityEngine.Object (name, Instantiate as a deep copy, Destroy, Unity's destroyed-is-null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string m_Name = "";
		internal bool destroyed;
		static int s_NextId;
		int m_Id = ++s_NextId;

		public string name
		{
			get { Component c = this as Component; return (object)c != null && (object)c.go != null ? c.go.m_Name : m_Name; }
			set { Component c = this as Component; if ((object)c != null && (object)c.go != null) c.go.m_Name = value; else m_Name = value; }
		}

		public int GetInstanceID() { return m_Id; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object other) { Object o = other as Object; return (other == null || (object)o != null) && this == o; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, (Quaternion?)rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.go : original as GameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a component gets a shallow
				// MemberwiseClone in this stub, so its reference-type fields such as lists are
				// shared with the original, whereas Unity copies the asset's serialized data into
				// new values.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Name = original.m_Name + "(Clone)";
				copy.m_Id = ++s_NextId;
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			EngineLoop.suspend++;
			GameObject root;
			try
			{
				root = CloneTree(src, null, map);
				root.m_Name = src.m_Name + "(Clone)";
				foreach (var pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
			}
			finally { EngineLoop.suspend--; }
			EngineLoop.Activate(root);
			return comp != null ? map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_Name, true);
			map[src] = go;
			map[src.transform] = go.transform;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform t = go.transform, st = src.transform;
			t.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(t);
			t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = GameObject.CreateComponent(c.GetType(), go);
				if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
				map[c] = n;
			}
			foreach (Transform child in st.m_Children) CloneTree(child.go, t, map);
			return go;
		}

		// Unity copies an object's serialized state: for the game's own scripts public (or [SerializeField]) fields of
		// serializable types; for the stand-ins (engine, NGUI, plugins: engine-side or already-serialized state) all fields.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool standIn = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!CanCopy(f.FieldType, standIn)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static bool IsStandIn(Type t)
		{
			string a = t.Assembly.GetName().Name;
			return a == "UnityEngine" || a == "NGUI" || a == "Plugins";
		}

		static bool CanCopy(Type t, bool standIn)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && CanCopy(t.GetElementType(), standIn);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanCopy(t.GetGenericArguments()[0], standIn);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
			if (t.IsValueType) return standIn || IsStandIn(t) || t.IsSerializable;
			return t.IsSerializable && !t.IsGenericType && t.Namespace != "System.Collections";
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object n; return map.TryGetValue(o, out n) ? n : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (t.IsArray)
			{
				var src = (Array)v;
				Array arr = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), map), i);
				return arr;
			}
			if (v is IList && t.IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			if (t.IsValueType) return v;
			object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && CanCopy(f.FieldType, true)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			EngineLoop.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.go : target as GameObject;
			if (go != null) go.transform.root.go.m_DontDestroy = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var r = new List<T>();
			foreach (Object o in FindObjectsOfType(typeof(T))) r.Add((T)o);
			return r.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { T[] a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
	}
}
