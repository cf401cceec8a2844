// Stand-in for the engine: a GameObject holds a transform and components, and takes messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal List<Component> Internal_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool m_Awoken;
		internal bool m_Prefab;
		internal bool m_Persistent;
		string m_Tag = "Untagged";
		int m_LayerMask = 1;

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			World.Attach(this, m_Transform);
			World.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the tag manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public int layerMask { get { return m_LayerMask; } set { m_LayerMask = value; } }

		public bool active
		{
			get { return m_Active; }
			set { World.SetActive(this, value); }
		}

		public Component GetComponent(System.Type type)
		{
			foreach (Component c in Internal_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public Component GetComponentInChildren(System.Type type)
		{
			if (m_Active)
			{
				Component c = GetComponent(type);
				if (c != null)
					return c;
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public void SendMessage(string name) { World.Send(this, name, null, false); }
		public void SendMessage(string name, object value) { World.Send(this, name, value, true); }
		public void BroadcastMessage(string name) { World.Broadcast(this, name, null, false); }
		public void BroadcastMessage(string name, object value) { World.Broadcast(this, name, value, true); }

		internal bool SendMessageAny(string name, object value)
		{
			return World.Send(this, name, value, value != null);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws instead of
		/// searching.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in World.LiveObjects())
				if (go.m_Active && go.m_Tag == tag)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in World.LiveObjects())
				if (go.m_Active && go.m_Tag == tag)
					found.Add(go);
			return found.ToArray();
		}

		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }
		public AnimationComponent animation { get { return GetComponent(typeof(AnimationComponent)) as AnimationComponent; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
		public ConstantForce constantForce { get { return GetComponent(typeof(ConstantForce)) as ConstantForce; } }
		public TextMesh textMesh { get { return GetComponent(typeof(TextMesh)) as TextMesh; } }
		public ShaderLayer shaderLayer { get { return GetComponent(typeof(ShaderLayer)) as ShaderLayer; } }
		public gooLattice gooLattice { get { return GetComponent(typeof(gooLattice)) as gooLattice; } }
		public gooballCollider gooballCollider { get { return GetComponent(typeof(gooballCollider)) as gooballCollider; } }
		public primitiveCollider primitiveCollider { get { return GetComponent(typeof(primitiveCollider)) as primitiveCollider; } }
	}
}
