// Stand-in for the Unity engine: YieldInstruction, WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal float until;
		internal Coroutine inner;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal Coroutine() { }
	}

	/// <summary>
	/// Empty here, while Unity's AsyncOperation has isDone, progress and allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
	}
}
