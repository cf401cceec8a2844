// Stand-in for the engine: the transform of a GameObject (position and rotation in a hierarchy,
// no scale). TransformComponent holds everything; Transform is the name most callers use.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TransformComponent : GOComponent, System.Collections.IEnumerable
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		// Reparenting keeps the world position and rotation.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (m_Parent != null)
					m_Parent.m_Children.Remove((Transform)this);
				m_Parent = value;
				if (value != null)
					value.m_Children.Add((Transform)this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return m_Parent == null ? (Transform)this : m_Parent.root; } }
		public Transform GetChild(int i) { return m_Children[i]; }
		// Enumerates the children (a copy, so the loop may change the hierarchy).
		public System.Collections.IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * p; }
		public Vector3 InverseTransformPoint(Vector3 p) { return Quaternion.Inverse(rotation) * (p - position); }

		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, new Vector3(1, 1, 1)); } }

		// Turns the transform by angle radians about a world-space axis through its own position.
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AxisAngle(axis, angle) * rotation;
		}
	}

	public class Transform : TransformComponent { }
}
