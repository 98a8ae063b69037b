// Stand-in for NGUI's EventDelegate: a callback kept in a list (UIButton.onClick, UITweener and UIPlayTween onFinished).
// An entry set in a prefab (the Inspector's target and method name) calls that method on that component.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[System.NonSerialized] Callback mCallback;
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute()
	{
		if (mCallback == null && target != null && !string.IsNullOrEmpty(methodName))
		{
			MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null) mCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), target, m);
		}
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	// Two entries are the same when they call the same method on the same object.
	public override bool Equals(object obj)
	{
		if (obj is Callback) return mCallback == (Callback)obj;
		EventDelegate other = obj as EventDelegate;
		return other != null && mCallback == other.mCallback;
	}

	public override int GetHashCode()
	{
		return mCallback == null ? 0 : mCallback.GetHashCode();
	}

	// Adds the callback unless the list already holds it; returns the list's entry.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].Equals(callback)) return list[i];
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null && list[i].Equals(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	// Runs every entry in order; an entry may add to or remove from the list while it runs.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
			if (i < list.Count && list[i] != del) continue;
			i++;
		}
	}
}
