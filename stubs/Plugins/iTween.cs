// Stand-in for iTween (the game's modified copy, with an instance UpdateSpeed): each tween is an iTween component on the moved object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween runs on the object it was added to, in scaled time, from its first frame after any
/// delay. At its end it sends "oncomplete" to "oncompletetarget" (or the moved object) and removes
/// itself. A new tween of the same kind on the same object takes over from a running one. A
/// disabled component is paused; a destroyed one is stopped. Hash keys are matched without regard
/// to case.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutSine
	}

	/// <summary>
	/// Only none and pingPong exist here. iTween also has loop.
	/// </summary>
	public enum LoopType
	{
		none,
		pingPong
	}

	enum Kind
	{
		MoveTo,
		MoveBy,
		RotateTo,
		RotateBy,
		ScaleTo,
		AudioTo
	}

	const int SamplesPerSection = 16;

	Kind kind;
	Dictionary<string, object> args;
	float delay;
	float time = 1f;
	float speed;
	bool useSpeed;
	bool hasEase;
	EaseType easeType;
	LoopType loopType;
	bool isLocal;
	bool orientToPath;

	bool started;
	bool finished;
	bool reverse;
	float percentage;
	float length;

	Vector3 from;
	Vector3 to;
	List<Vector3> pathPoints;
	List<float> pathDistances;
	AudioSource audioSource;

	#region Static API
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		// An odd last argument is dropped here. iTween logs an error and returns null instead.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hashTable[args[i]] = args[i + 1];
		}
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }

	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }

	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), Kind.RotateBy);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Hash("scale", scale, "time", time), Kind.ScaleTo);
	}

	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, Kind.AudioTo); }

	/// <summary>
	/// Called every frame by its user: moves the object part of the way to the target, so that it
	/// closes the gap over about "time" seconds.
	/// </summary>
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		Dictionary<string, object> a = ReadArgs(args);
		bool local = GetBool(a, "islocal");
		Transform t = target.transform;
		Vector3 current = local ? t.localPosition : t.position;
		Vector3 goal = TargetVector(a, "position", current);
		float smoothTime = a.ContainsKey("time") ? GetFloat(a, "time") : 1f;
		float step = smoothTime > 0f ? Mathf.Clamp01(Time.deltaTime / smoothTime) : 1f;
		Vector3 next = Vector3.LerpUnclamped(current, goal, step);
		if (local)
		{
			t.localPosition = next;
		}
		else
		{
			t.position = next;
		}
	}

	/// <summary>Stops and removes every tween on the object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.finished = true;
			Destroy(tween);
		}
	}

	// Editor previews drawn from OnDrawGizmos; nothing is drawn here.
	public static void DrawLine(Transform[] line, Color color) { }

	public static void DrawPath(Transform[] path, Color color) { }
	#endregion

	/// <summary>The modified copy's addition: sets the speed of the running tween.</summary>
	public void UpdateSpeed(float newSpeed)
	{
		speed = newSpeed;
	}

	static void Launch(GameObject target, Hashtable hash, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = ReadArgs(hash);
		tween.ReadSettings();
	}

	static Dictionary<string, object> ReadArgs(Hashtable hash)
	{
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in hash)
		{
			a[entry.Key.ToString()] = entry.Value;
		}
		return a;
	}

	void ReadSettings()
	{
		if (args.ContainsKey("time"))
		{
			time = GetFloat(args, "time");
		}
		if (args.ContainsKey("speed"))
		{
			speed = GetFloat(args, "speed");
			useSpeed = true;
		}
		if (args.ContainsKey("delay"))
		{
			delay = GetFloat(args, "delay");
		}
		if (args.ContainsKey("easetype"))
		{
			hasEase = true;
			easeType = args["easetype"] is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)args["easetype"], true) : (EaseType)args["easetype"];
		}
		if (args.ContainsKey("looptype"))
		{
			// A looptype given as a string is not parsed here, unlike easetype just above. iTween
			// accepts the enum or its name.
			loopType = (LoopType)args["looptype"];
		}
		isLocal = GetBool(args, "islocal");
		orientToPath = GetBool(args, "orienttopath");
	}

	void Update()
	{
		if (finished)
		{
			return;
		}
		// No "ignoretimescale" argument is read, so every tween here stops while Time.timeScale is
		// 0. iTween can run such a tween on real time.
		float dt = Time.deltaTime;
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f)
				{
					return;
				}
				dt = -delay;
			}
			Begin();
		}
		Advance(dt);
	}

	void Begin()
	{
		started = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.started && !other.finished && other.kind == kind)
			{
				other.finished = true;
				Destroy(other);
			}
		}

		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo:
				from = isLocal ? t.localPosition : t.position;
				if (args.ContainsKey("path"))
				{
					BuildPath(from);
				}
				else
				{
					to = TargetVector(args, "position", from);
					length = Vector3.Distance(from, to);
				}
				break;
			case Kind.MoveBy:
				from = isLocal ? t.localPosition : t.position;
				to = from + (Vector3)args["amount"];
				length = Vector3.Distance(from, to);
				break;
			case Kind.RotateTo:
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				Vector3 goal = TargetVector(args, "rotation", from);
				to = new Vector3(from.x + DeltaAngle(from.x, goal.x), from.y + DeltaAngle(from.y, goal.y), from.z + DeltaAngle(from.z, goal.z));
				length = Vector3.Distance(from, to);
				break;
			case Kind.RotateBy:
				isLocal = true;
				from = t.localEulerAngles;
				to = from + (Vector3)args["amount"] * 360f;
				length = Vector3.Distance(from, to);
				break;
			case Kind.ScaleTo:
				from = t.localScale;
				to = (Vector3)args["scale"];
				length = Vector3.Distance(from, to);
				break;
			case Kind.AudioTo:
				// Only the AudioSource on the tweened object and the "volume" argument are used.
				// The "audiosource" and "pitch" arguments that iTween reads are ignored.
				audioSource = GetComponent<AudioSource>();
				from = new Vector3(audioSource.volume, 0f, 0f);
				to = new Vector3(args.ContainsKey("volume") ? GetFloat(args, "volume") : from.x, 0f, 0f);
				length = Mathf.Abs(to.x - from.x);
				break;
		}
	}

	void Advance(float dt)
	{
		if (useSpeed)
		{
			percentage = length > 0f ? percentage + speed * dt / length : 1f;
		}
		else
		{
			percentage = time > 0f ? percentage + dt / time : 1f;
		}

		if (percentage >= 1f && loopType == LoopType.pingPong)
		{
			percentage -= Mathf.Floor(percentage);
			reverse = !reverse;
		}
		if (percentage >= 1f)
		{
			Apply(1f);
			Complete();
			return;
		}
		Apply(Ease(reverse ? 1f - percentage : percentage));
	}

	void Apply(float value)
	{
		Transform t = transform;
		switch (kind)
		{
			case Kind.MoveTo:
			case Kind.MoveBy:
				Vector3 position = pathPoints != null ? PathPoint(value * length) : Vector3.LerpUnclamped(from, to, value);
				if (isLocal)
				{
					t.localPosition = position;
				}
				else
				{
					t.position = position;
				}
				if (pathPoints != null && orientToPath)
				{
					OrientAlongPath(value * length);
				}
				break;
			case Kind.RotateTo:
			case Kind.RotateBy:
				if (isLocal)
				{
					t.localEulerAngles = Vector3.LerpUnclamped(from, to, value);
				}
				else
				{
					t.eulerAngles = Vector3.LerpUnclamped(from, to, value);
				}
				break;
			case Kind.ScaleTo:
				t.localScale = Vector3.LerpUnclamped(from, to, value);
				break;
			case Kind.AudioTo:
				audioSource.volume = from.x + (to.x - from.x) * value;
				break;
		}
	}

	void Complete()
	{
		finished = true;
		Destroy(this);
		// Only oncomplete is sent. Any onstart or onupdate arguments are ignored, unlike iTween,
		// which sends them too.
		if (args.ContainsKey("oncomplete") && args["oncomplete"] != null)
		{
			GameObject target = args.ContainsKey("oncompletetarget") && args["oncompletetarget"] != null ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null, SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float t)
	{
		if (!hasEase)
		{
			// The library's default curve, easeOutExpo.
			return 1f - Mathf.Pow(2f, -10f * t);
		}
		switch (easeType)
		{
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutSine:
				return Mathf.Sin(t * Mathf.PI / 2f);
			default:
				return t;
		}
	}

	#region Path
	/// <summary>
	/// The path runs from where the object stands through each point on a Catmull-Rom curve,
	/// sampled into short straight pieces so that it is followed at an even rate.
	/// </summary>
	void BuildPath(Vector3 start)
	{
		List<Vector3> nodes = new List<Vector3>();
		object path = args["path"];
		if (path is Transform[])
		{
			foreach (Transform node in (Transform[])path)
			{
				nodes.Add(isLocal ? node.localPosition : node.position);
			}
		}
		else
		{
			nodes.AddRange((Vector3[])path);
		}
		if (nodes.Count == 0 || nodes[0] != start)
		{
			nodes.Insert(0, start);
		}

		pathPoints = new List<Vector3>();
		pathDistances = new List<float>();
		pathPoints.Add(nodes[0]);
		pathDistances.Add(0f);
		for (int i = 0; i + 1 < nodes.Count; i++)
		{
			Vector3 p0 = i > 0 ? nodes[i - 1] : nodes[i] * 2f - nodes[i + 1];
			Vector3 p1 = nodes[i];
			Vector3 p2 = nodes[i + 1];
			Vector3 p3 = i + 2 < nodes.Count ? nodes[i + 2] : nodes[i + 1] * 2f - nodes[i];
			for (int s = 1; s <= SamplesPerSection; s++)
			{
				float u = (float)s / SamplesPerSection;
				Vector3 point = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
				pathDistances.Add(pathDistances[pathDistances.Count - 1] + Vector3.Distance(pathPoints[pathPoints.Count - 1], point));
				pathPoints.Add(point);
			}
		}
		length = pathDistances[pathDistances.Count - 1];
	}

	Vector3 PathPoint(float distance)
	{
		int i = PathPiece(distance);
		float piece = pathDistances[i + 1] - pathDistances[i];
		float f = piece > 0f ? (distance - pathDistances[i]) / piece : 1f;
		return Vector3.LerpUnclamped(pathPoints[i], pathPoints[i + 1], Mathf.Clamp01(f));
	}

	int PathPiece(float distance)
	{
		int i = 0;
		while (i + 2 < pathPoints.Count && pathDistances[i + 1] < distance)
		{
			i++;
		}
		return i;
	}

	void OrientAlongPath(float distance)
	{
		if (pathPoints.Count < 2)
		{
			return;
		}
		int i = PathPiece(distance);
		Vector3 direction = pathPoints[i + 1] - pathPoints[i];
		if (direction.sqrMagnitude > 0f)
		{
			if (isLocal)
			{
				transform.localRotation = Quaternion.LookRotation(direction);
			}
			else
			{
				transform.rotation = Quaternion.LookRotation(direction);
			}
		}
	}
	#endregion

	#region Arguments
	static Vector3 TargetVector(Dictionary<string, object> a, string key, Vector3 current)
	{
		Vector3 v = a.ContainsKey(key) ? (Vector3)a[key] : current;
		if (a.ContainsKey("x"))
		{
			v.x = GetFloat(a, "x");
		}
		if (a.ContainsKey("y"))
		{
			v.y = GetFloat(a, "y");
		}
		if (a.ContainsKey("z"))
		{
			v.z = GetFloat(a, "z");
		}
		return v;
	}

	static float GetFloat(Dictionary<string, object> a, string key)
	{
		return Convert.ToSingle(a[key]);
	}

	static bool GetBool(Dictionary<string, object> a, string key)
	{
		return a.ContainsKey(key) && (bool)a[key];
	}

	static float DeltaAngle(float current, float target)
	{
		float delta = (target - current) % 360f;
		if (delta > 180f)
		{
			delta -= 360f;
		}
		else if (delta < -180f)
		{
			delta += 360f;
		}
		return delta;
	}
	#endregion
}
