// Stand-in for the engine: slows its object's Rigidbody by constantDrag (per second) each step.
namespace UnityEngine
{
	public class ConstantForce : GOComponent
	{
		public float constantDrag;
	}
}
