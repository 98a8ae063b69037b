// Stand-in for the Unity engine: the player's frame loop (the stand-in's own driver, used by host/ and tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		internal static int suspend;

		// Physics (after FixedUpdate) and renderer visibility (after LateUpdate), subscribed by those stand-ins.
		internal static event Action PhysicsStep;
		internal static event Action VisibilityStep;

		public static bool QuitRequested { get; internal set; }

		class InvokeEntry { public MonoBehaviour mb; public string name; public float time, repeat; }

		public static void Reset(string dataPath)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.m_Components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); pendingDestroys.Clear(); coroutines.Clear(); invokes.Clear();
			sceneOrder.Clear(); scenes.Clear();
			pendingLevel = null; suspend = 0; QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Random.Reseed();
			Application.dataPath = dataPath;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			// Screen size is fixed at 1280 by 720 here, unlike Unity, where it is the size of the
			// actual window or display.
			Screen.width = 1280;
			Screen.height = 720;
			Resources.ClearCache();
			AndroidJavaObject.Reset();
		}

		public static void SetPersistentDataPath(string path) { Application.SetPersistentDataPath(path); }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static void Run(int maxFrames)
		{
			for (int i = 0; i < maxFrames && !QuitRequested; i++) Step();
		}

		public static void Step()
		{
			LoadPendingLevel();
			Time.Advance();
			Input.NextFrame();
			for (int round = 0; round < 8; round++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.isOn && !mb.started && !mb.destroyed) { mb.started = true; any = true; Send(mb, "Start", null, false); }
				if (!any) break;
			}
			// FixedUpdate runs exactly once per Step here, followed by one physics step, unlike
			// Unity, which runs it zero or more times per frame as fixed timesteps build up.
			Pass("FixedUpdate");
			if (PhysicsStep != null) PhysicsStep();
			Pass("Update");
			RunCoroutines(false);
			RunInvokes();
			Pass("LateUpdate");
			if (VisibilityStep != null) VisibilityStep();
			// OnGUI is sent once per Step here, unlike Unity, which calls it for each GUI event,
			// so at least twice a frame for layout and repaint.
			Pass("OnGUI");
			RunCoroutines(true);
			// Timed destroys whose time has come run here, after OnGUI and the end-of-frame
			// coroutines, unlike Unity, which carries them out after the Update loop and before
			// rendering.
			foreach (var p in pendingDestroys.ToArray())
				if (p.Value <= Time.time && pendingDestroys.Remove(p)) DestroyNow(p.Key);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			LoadPendingLevel();
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.isOn && mb.started && !mb.destroyed && FindMethod(mb.GetType(), message, false) != null) Send(mb, message, null, false);
		}

		// Application.LoadLevel: the load happens at the end of the frame, as in Unity (asked outside a frame, by the host
		// or a test: at the start of the next Step).
		internal static void RequestLevel(string name) { pendingLevel = name; }

		static void LoadPendingLevel()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			LoadLevel(name);
		}

		static void LoadLevel(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = Math.Max(0, sceneOrder.IndexOf(name));
			Action build;
			// An unregistered name gets here after the old scene's root objects are destroyed and
			// loadedLevelName and loadedLevel (0 for an unknown name) are set, so only the
			// DontDestroyOnLoad trees remain; in Unity the load fails with the error and the
			// current scene stays.
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered."); return; }
			int first = objects.Count;
			suspend++;
			try { build(); }
			finally { suspend--; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray()) RefreshObject(go);
		}

		// Sends Awake/OnEnable/OnDisable as the activation of a GameObject tree changed (and wakes its audio sources).
		internal static void Activate(GameObject go)
		{
			if (suspend > 0 || go == null || !go.inScene) return;
			RefreshObject(go);
			foreach (Transform t in go.transform.m_Children.ToArray()) Activate(t.go);
		}

		static void RefreshObject(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
				else if (c is AudioSource) ((AudioSource)c).Awaken();
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			if (suspend > 0 || mb.destroyed || mb.go == null || !mb.go.inScene) return;
			bool act = mb.go.activeInHierarchy;
			if (act && !mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake", null, false);
				if (mb.destroyed) return;
				act = mb.go.activeInHierarchy;
			}
			bool on = act && mb.m_Enabled && mb.awoken;
			if (on && !mb.isOn) { mb.isOn = true; Send(mb, "OnEnable", null, false); }
			else if (!on && mb.isOn) { mb.isOn = false; Send(mb, "OnDisable", null, false); }
			if (!act) StopCoroutines(mb, c => true);
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			var comp = o as Component;
			if (go != null)
			{
				Transform p = go.transform.m_Parent;
				DestroyTree(go);
				if (p != null) p.m_Children.Remove(go.transform);
			}
			else if (comp != null)
			{
				if (comp is MonoBehaviour) Teardown((MonoBehaviour)comp);
				comp.destroyed = true;
				comp.go.m_Components.Remove(comp);
			}
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour) Teardown((MonoBehaviour)c);
			foreach (Transform t in go.transform.m_Children.ToArray()) DestroyTree(t.go);
			foreach (Component c in go.m_Components) c.destroyed = true;
			go.destroyed = true;
		}

		static void Teardown(MonoBehaviour mb)
		{
			if (mb.isOn) { mb.isOn = false; Send(mb, "OnDisable", null, false); }
			if (mb.awoken) Send(mb, "OnDestroy", null, false);
			StopCoroutines(mb, c => true);
			invokes.RemoveAll(e => e.mb == mb);
			mb.destroyed = true;
		}

		// Messages by name on the runtime type: the most-derived declaration (private, protected, `new`-hidden ones too).
		static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo other = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { found = m; break; }
					if (n <= 1 && other == null) other = m;
				}
				if (found == null) found = other;
			}
			methodCache[key] = found;
			return found;
		}

		// Calls a method by name; an exception in game code is logged and the loop goes on, as in Unity.
		internal static object Call(MonoBehaviour mb, string name, object value, bool withArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
			}
			try { return m.Invoke(m.IsStatic ? null : mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogError(e); return null; }
		}

		// A message; one returning IEnumerator (IEnumerator Start, ...) runs as a coroutine, as in Unity.
		internal static void Send(MonoBehaviour mb, string name, object value, bool withArg)
		{
			var routine = Call(mb, name, value, withArg) as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, null);
		}

		// Invoke / InvokeRepeating on scaled time.
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			if (FindMethod(mb.GetType(), name, false) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
			invokes.Add(new InvokeEntry { mb = mb, name = name, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour mb, string name) { invokes.RemoveAll(e => e.mb == mb && (name == null || e.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return invokes.Exists(e => e.mb == mb && (name == null || e.name == name)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || e.time > Time.time) continue;
				if (e.mb.destroyed) { invokes.Remove(e); continue; }
				if (e.repeat >= 0f) e.time += e.repeat;
				else invokes.Remove(e);
				Call(e.mb, e.name, null, false);
			}
		}

		// Coroutines: null/0/true wait a frame, WaitForSeconds scaled time, WaitForEndOfFrame the frame's end,
		// WWW until done, a Coroutine or an IEnumerator until it ends.
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.destroyed || mb.go == null || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == mb && !c.done && match(c))
					for (Coroutine k = c; k != null; k = k.inner) { k.done = true; coroutines.Remove(k); }
		}

		static void Advance(Coroutine c)
		{
			if (c.done) return;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (Coroutine w in c.waiters.ToArray()) if (!w.done && w.wait == c) Advance(w);
				return;
			}
			object y = c.routine.Current;
			c.wait = y;
			c.waitFrame = Time.frameCount;
			c.inner = null;
			var seconds = y as WaitForSeconds;
			if (seconds != null) c.until = Time.time + seconds.m_Seconds;
			var child = y as Coroutine;
			if (child == null && y is IEnumerator && !(y is WWW))
			{
				child = new Coroutine { owner = c.owner, routine = (IEnumerator)y };
				c.wait = child;
				c.inner = child;
				child.waiters.Add(c);
				coroutines.Add(child);
				Advance(child);
			}
			else if (child != null && !child.done) child.waiters.Add(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { StopCoroutines(c.owner, k => k == c); continue; }
				object y = c.wait;
				bool ready;
				if (y is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame || c.waitFrame >= Time.frameCount) ready = false;
				else if (y is WaitForSeconds) ready = Time.time >= c.until;
				else if (y is WWW) ready = ((WWW)y).isDone;
				else if (y is Coroutine) ready = ((Coroutine)y).done;
				else ready = true;
				if (ready) Advance(c);
			}
		}

		// Component type names (prefab files, AddComponent(string), GetComponent(string)) over the loaded assemblies
		// that are or use the engine (game, NGUI, plugins, engine).
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
		internal static Type FindType(string name)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0)
			{
				Assembly a = queue.Dequeue();
				if (!scanned.Add(a)) continue;
				AssemblyName[] refs = a.GetReferencedAssemblies();
				if (a != typeof(Object).Assembly && !Array.Exists(refs, r => r.Name == "UnityEngine")) continue;
				foreach (AssemblyName r in refs)
					try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && typeof(Object).IsAssignableFrom(t))
					{
						if (!typeCache.ContainsKey(t.Name)) typeCache[t.Name] = t;
						typeCache[t.FullName] = t;
					}
			}
			typeCache.TryGetValue(name, out found);
			return found;
		}

		// The repo's Assets/ folder: walks up from the current and the base directory (and this file's place at build time,
		// for builds with their output outside the repo) to the folder holding Game.sln.
		public static string FindRepoAssets()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, SourceDir() })
				for (string d = start; !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
					if (File.Exists(Path.Combine(d, "Game.sln"))) return Path.Combine(d, "Assets");
			throw new DirectoryNotFoundException("Game.sln not found above " + Directory.GetCurrentDirectory());
		}
		static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }
	}
}
