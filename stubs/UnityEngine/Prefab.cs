// Stand-in for the Unity engine: builds a prefab's GameObject template (not in the scene) from the plain prefab format.
//
// One line per GameObject: `path: Comp1 Comp2 Comp.field=value ...` (path from the root, e.g. `Panel/Grid/Item`;
// parents not listed get a bare object; blank lines and lines starting with # are skipped). A path segment `name#2`
// names its object `name`: the `#2` only tells same-named siblings apart (as a level layout's many `item_xingxing`).
// Comp is a component type name (game, NGUI or engine), added if the object lacks it. `Comp.field=value` sets a field
// or property of it; `active=false`, `tag=X`, `layer=N` set the object itself. A value with spaces is written "in quotes".
// Values: int, float, bool, string, enum names; Vector2/3/4, Color, Rect as `x,y,z`; a GameObject, Transform or
// component field takes an object's path in this prefab (the component of the field's type on that object), any other
// asset field a Resources path; arrays and List<> as `a;b;c`; an element type with a (target, string) constructor
// (an NGUI EventDelegate) as `path@Comp.method`; an empty value is null (an empty array or List<>, as Unity serializes one).
// A [Serializable] class value (Inspector data nested in a component) as `{field=value field=value}`: braces nest, and
// the `;` of an array and the spaces between fields split only outside inner braces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class Prefab
	{
		internal static GameObject Build(string[] lines, string assetName)
		{
			var objs = new Dictionary<string, GameObject>();
			var sets = new List<KeyValuePair<GameObject, string>>();
			GameObject root = null;
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int colon = line.IndexOf(": ", StringComparison.Ordinal);
				string path = (colon < 0 ? line.TrimEnd(':') : line.Substring(0, colon)).Trim();
				GameObject go = Get(objs, path, ref root);
				if (colon < 0) continue;
				foreach (string tok in Tokens(line.Substring(colon + 2)))
				{
					if (tok.IndexOf('=') >= 0) { sets.Add(new KeyValuePair<GameObject, string>(go, tok)); continue; }
					Type t = EngineLoop.FindType(tok);
					if (t == null) throw new Exception("prefab " + assetName + ": unknown component " + tok);
					if (go.GetComponent(t) == null) go.AddComponent(t);
				}
			}
			if (root == null) return null;
			foreach (var s in sets)
			{
				GameObject go = s.Key;
				int eq = s.Value.IndexOf('=');
				string key = s.Value.Substring(0, eq), value = Unquote(s.Value.Substring(eq + 1));
				int dot = key.IndexOf('.');
				if (dot < 0)
				{
					if (key == "active") go.m_ActiveSelf = bool.Parse(value);
					else if (key == "tag") go.tag = value;
					else if (key == "layer") go.layer = int.Parse(value);
					else throw new Exception("prefab " + assetName + ": unknown setting " + key);
					continue;
				}
				Type ct = EngineLoop.FindType(key.Substring(0, dot));
				Component c = ct == null ? null : go.GetComponent(ct) ?? go.AddComponent(ct);
				if (c == null) throw new Exception("prefab " + assetName + ": unknown component in " + key);
				SetMember(c, key.Substring(dot + 1), value, objs, root);
			}
			return root;
		}

		static GameObject Get(Dictionary<string, GameObject> objs, string path, ref GameObject root)
		{
			GameObject go;
			if (objs.TryGetValue(path, out go)) return go;
			int slash = path.LastIndexOf('/');
			string leaf = slash < 0 ? path : path.Substring(slash + 1);
			int mark = leaf.IndexOf('#');
			go = new GameObject(mark > 0 ? leaf.Substring(0, mark) : leaf, false);
			if (slash >= 0)
			{
				Transform p = Get(objs, path.Substring(0, slash), ref root).transform;
				go.transform.m_Parent = p;
				p.m_Children.Add(go.transform);
			}
			else if (root == null) root = go;
			objs[path] = go;
			return go;
		}

		static IEnumerable<string> Tokens(string s)
		{
			int i = 0;
			while (i < s.Length)
			{
				while (i < s.Length && s[i] == ' ') i++;
				int start = i;
				bool quoted = false;
				int depth = 0;
				while (i < s.Length && (quoted || depth > 0 || s[i] != ' '))
				{
					if (s[i] == '"') quoted = !quoted;
					else if (!quoted && s[i] == '{') depth++;
					else if (!quoted && s[i] == '}') depth--;
					i++;
				}
				if (i > start) yield return s.Substring(start, i - start);
			}
		}

		// Splits at sep outside {} (a nested class value's own arrays stay whole).
		static List<string> SplitOuter(string s, char sep)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '{') depth++;
				else if (s[i] == '}') depth--;
				else if (s[i] == sep && depth == 0) { parts.Add(s.Substring(start, i - start)); start = i + 1; }
			}
			parts.Add(s.Substring(start));
			return parts;
		}

		static string Unquote(string v) { return v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"' ? v.Substring(1, v.Length - 2) : v; }

		static void SetMember(Component c, string name, string value, Dictionary<string, GameObject> objs, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(c, Convert(f.FieldType, value, objs, root)); return; }
				PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(c, Convert(p.PropertyType, value, objs, root)); return; }
			}
			throw new Exception("prefab: " + c.GetType().Name + " has no field " + name);
		}

		static object Convert(Type t, string v, Dictionary<string, GameObject> objs, GameObject root)
		{
			if (t == typeof(string)) return v;
			if (v.Length == 0 && t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (v.Length == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (v.Length == 0) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsEnum) return Enum.Parse(t, v, true);
			if (t.IsPrimitive) return System.Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				List<string> parts = SplitOuter(v, ';');
				IList list = t.IsArray ? (IList)Array.CreateInstance(et, parts.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < parts.Count; i++)
				{
					object e = Convert(et, parts[i].Trim(), objs, root);
					if (t.IsArray) list[i] = e; else list.Add(e);
				}
				return list;
			}
			if (t.IsValueType)
			{
				string[] parts = v.Split(',');
				var args = new object[parts.Length];
				var types = new Type[parts.Length];
				for (int i = 0; i < parts.Length; i++) { args[i] = float.Parse(parts[i], CultureInfo.InvariantCulture); types[i] = typeof(float); }
				return t.GetConstructor(types).Invoke(args);
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				GameObject go;
				if (objs.TryGetValue(v, out go) || objs.TryGetValue(root.name + "/" + v, out go))
				{
					if (t == typeof(GameObject)) return go;
					if (t.IsAssignableFrom(typeof(GameObject))) return go;
					return go.GetComponent(t);
				}
				Object asset = Resources.Load(v, t);
				if (asset == null) throw new Exception("prefab: no object or resource '" + v + "' for a " + t.Name);
				return asset;
			}
			if (v[0] == '{' && v[v.Length - 1] == '}' && t.IsSerializable)
			{
				object o = Activator.CreateInstance(t);
				foreach (string tok in Tokens(v.Substring(1, v.Length - 2)))
				{
					int eq = tok.IndexOf('=');
					FieldInfo f = t.GetField(tok.Substring(0, eq), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (f == null) throw new Exception("prefab: " + t.Name + " has no field " + tok.Substring(0, eq));
					f.SetValue(o, Convert(f.FieldType, Unquote(tok.Substring(eq + 1)), objs, root));
				}
				return o;
			}
			int at = v.IndexOf('@');
			if (at > 0)
			{
				string target = v.Substring(0, at), member = v.Substring(at + 1);
				int dot = member.LastIndexOf('.');
				foreach (ConstructorInfo ctor in t.GetConstructors())
				{
					ParameterInfo[] ps = ctor.GetParameters();
					if (ps.Length == 2 && ps[1].ParameterType == typeof(string) && typeof(Component).IsAssignableFrom(ps[0].ParameterType))
					{
						GameObject go = objs.ContainsKey(target) ? objs[target] : objs[root.name + "/" + target];
						Component comp = go.GetComponent(EngineLoop.FindType(member.Substring(0, dot)));
						return ctor.Invoke(new object[] { comp, member.Substring(dot + 1) });
					}
				}
			}
			throw new Exception("prefab: can't set a " + t.Name + " from '" + v + "'");
		}
	}
}
