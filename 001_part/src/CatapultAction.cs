/*
 * Pushes a rigidbody handed to Action, either outward from this object's centre or along a local
 * direction, and waits out a cooldown between pushes.
 */
using UnityEngine;

public class CatapultAction : AreaAction {
	public bool m_CatapultAway = false;
	public Vector3 m_Direction;
	public float m_Force = 1000;
	public float m_RepeatDelay = 0.3f;
	
	float lastHit = 0;
	
	protected override void Action (Rigidbody rb)
	{
		// Each catapult has one lastHit, so with a 0.3 s delay a second body arriving within 0.3 s
		// gets no push.
		if (Time.time - lastHit > m_RepeatDelay)
		{
		BallController localControllerReference = rb.GetComponent(typeof(BallController)) as BallController;
		if (localControllerReference != null) {
			localControllerReference.UnStick();
		}
			lastHit = Time.time;
			if (m_CatapultAway) {
				// Scaling by mass gives every body the same acceleration.
				rb.AddForce (m_Force * Vector3.Normalize (rb.position - transform.position) * rb.mass); 
			} else {
				rb.AddForce (m_Force * Vector3.Normalize (transform.TransformDirection (m_Direction)) * rb.mass);
			}
		}
	}
	
	void DrawGizmos () {
		if (! m_CatapultAway) { //draw the force according to selected direction
			Gizmos.color = Color.red;
			Gizmos.DrawRay(transform.position, transform.TransformDirection(m_Direction));
		}
	}
	
}
