// Stand-in for the engine: a rigid body; Dynamics.Internal_Step moves it each fixed step.
namespace UnityEngine
{
	public class Rigidbody : GOComponent
	{
		public Vector3 velocity;
		// Radians per second about the vector's direction.
		public Vector3 angularVelocity;
		public float mass = 1;
		// Sum of the forces added since the last step.
		internal Vector3 m_Force;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force) { m_Force += force; }
	}
}
