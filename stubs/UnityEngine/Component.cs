// Stand-in for the Unity engine: UnityEngine.Component and Behaviour (GetComponent forwards, Unity 4 shortcuts, enabled).

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public bool active { get { return go.activeInHierarchy; } set { go.SetActive(value); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return go.GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		// Changing it sends OnEnable/OnDisable to an awoken MonoBehaviour of an active object, as in Unity.
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour) EngineLoop.Refresh((MonoBehaviour)this);
			}
		}
	}
}
