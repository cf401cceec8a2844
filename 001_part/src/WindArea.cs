/*
 * Pushes each rigidbody the area acts on with m_Force turned into world space; multiplying by mass
 * gives every body the same acceleration.
 */
using UnityEngine;


public class WindArea : AreaAction {

	// x,y,z direction of wind
	public Vector3 m_Force;

	protected override void Action(Rigidbody rb) {
		BallController controller = rb.GetComponent (typeof(BallController)) as BallController;
		rb.AddForce(transform.TransformDirection(m_Force) * rb.mass);
	}
	
	void DrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawRay(transform.position, transform.TransformDirection(m_Force));
	}

}
