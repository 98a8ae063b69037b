// Stand-in for the Unity engine: UnityEngine.MonoBehaviour (Invoke family, coroutines; messages are sent by EngineLoop).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, isOn;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (EngineLoop.FindMethod(GetType(), methodName, value != null) == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = EngineLoop.Call(this, methodName, value, value != null) as IEnumerator;
			return routine == null ? null : EngineLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.methodName == methodName); }
	}
}
