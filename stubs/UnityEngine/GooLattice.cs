// Stand-in for the engine: the goo ball's soft surface. State only: it keeps what it is given.
namespace UnityEngine
{
	public class gooLattice : Behaviour
	{
		public float baseSize = 1, midSize = 1, topSize = 1;
		public float snapBack = 1;
		public float elasticity = 1;
		internal Vector3 m_Up = Vector3.up;
		// Sum of the forces added.
		internal Vector3 m_Force;

		public void SetUpVector(Vector3 up) { m_Up = up; }
		public void AddForce(Vector3 force) { m_Force += force; }
	}

	public class gooballCollider : Behaviour { }
}
