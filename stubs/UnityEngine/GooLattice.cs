// Stand-in for the engine: the ball's soft goo surface. State only: it keeps its sizes.
namespace UnityEngine
{
	public class gooLattice : Behaviour
	{
		public float baseSize = 1, midSize = 1, topSize = 1;
		public float snapBack = 1;
		public float elasticity = 1;

		public void SetUpVector(Vector3 up) { }
		public void AddForce(Vector3 force) { }
	}

	public class gooballCollider : Behaviour { }
}
