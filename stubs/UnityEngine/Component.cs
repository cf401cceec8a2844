// Stand-in for the engine: Component is the class every component derives from; GOComponent is
// the name the engine's own classes use for it.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		// Called on a clone component once its fields were copied; components that keep
		// collections replace them with copies here.
		protected internal virtual void Internal_OnCloned() { }

		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
		public Component GetComponent(System.Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponentInChildren(System.Type type) { return m_GameObject.GetComponentInChildren(type); }
		public void SendMessage(string name) { m_GameObject.SendMessage(name); }
		public void SendMessage(string name, object value) { m_GameObject.SendMessage(name, value); }
		public void BroadcastMessage(string name) { m_GameObject.BroadcastMessage(name); }
		public void BroadcastMessage(string name, object value) { m_GameObject.BroadcastMessage(name, value); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public AnimationComponent animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public ConstantForce constantForce { get { return m_GameObject.constantForce; } }
		public TextMesh textMesh { get { return m_GameObject.textMesh; } }
		public ShaderLayer shaderLayer { get { return m_GameObject.shaderLayer; } }
		public primitiveCollider primitiveCollider { get { return m_GameObject.primitiveCollider; } }
	}

	public class GOComponent : Component { }
}
