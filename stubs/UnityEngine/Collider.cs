// Stand-in for the engine: a collider. A plain Collider is a box (in the object's local space,
// set by the host; none while the half extents are zero); primitiveCollider is a sphere.
namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public float friction = 0.5f;
		public float bounce;
		// Layer bits this collider touches; see Dynamics.
		public int collidesWith = -1;
		public Vector3 boxCenter;
		public Vector3 boxHalfExtents;

		internal bool hasBox { get { return boxHalfExtents != Vector3.zero; } }
	}

	// A sphere around the object's position.
	public class primitiveCollider : Collider
	{
		Primitive m_Sphere = new Primitive();

		public Primitive GetPrimitive(int index) { return index == 0 ? m_Sphere : null; }

		protected internal override void Internal_OnCloned()
		{
			base.Internal_OnCloned();
			m_Sphere = new Primitive { radius = m_Sphere.radius };
		}
	}

	public class Primitive
	{
		public float radius = 0.5f;
	}
}
