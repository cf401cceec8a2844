using UnityEngine;

/// <summary>
/// A pickup that flies off when touched and is destroyed m_KillDelay seconds later.
/// </summary>
public abstract class PickupController : ObjectMover {
	public Vector3 m_SpeedAfterPickup;
	public Vector3 m_RotationSpeedAfterPickup;
	public GameObject m_PickupParticles;
	public float m_KillDelay = 2.0f;
	Vector3 m_BallVelocity;
	private Vector3 m_OriginalRotationSpeed;
	private Vector3 m_OriginalSpeed;
	
	protected abstract void DidPickup (GameManager manager);
	private float m_ActivationTimer = 0.0f;
	private int m_Activated = 0;

	protected PickupController () {}

	/// <summary>
	/// Stays disabled until touched, so Update and its movement do not run before pickup.
	/// </summary>
	private void Reset () {
		enabled = false;
	}
	
	private void Start () {
		//Store current movement instructions
		m_OriginalRotationSpeed = m_RotationSpeed;
		m_OriginalSpeed = m_Speed;
	}
	
	/// <summary>
	/// Only the first contact takes effect, since m_Activated goes from 0 to 1. Assumes other has a
	/// rigidbody.
	/// </summary>
	bool CollisionEvent (Collider other) {
		
		if (m_Activated == 0) {
			
			//Instantiate active particles
			GameObject particles = (GameObject)GameObject.Instantiate(m_PickupParticles, transform.position, transform.rotation);
			particles.transform.parent = transform;

			//Stop the existing animation and kill after delay
			gameObject.StopAnimation();
			GameObject.DestroyObject(gameObject, m_KillDelay);

			enabled = true;
			m_Activated = 1;
			DidPickup(GameManager.singleton);

			if(audio != null)
			{
				audio.Play();
			}

			//Store initial velocity for a movement to be applied later on
			Rigidbody rb = other.rigidbody;
			m_BallVelocity = rb.velocity;
			// Only horizontal ball velocity carries over into the pickup's flight.
			m_BallVelocity.y = 0f;
		}
		return true;
	}
	
	public void Update () {
		
		float dt = Time.deltaTime;
		
		m_ActivationTimer += dt;
		// Spin reaches its target after 0.5 s, since 0.5 * 2 = 1.
		float timePassed = Mathf.Min(m_ActivationTimer, 0.5f);
		//Move rotation speed towards target speed over time
		m_RotationSpeed = Vector3.Lerp(m_OriginalRotationSpeed, m_RotationSpeedAfterPickup, timePassed * 2);

		// Speed eases in quadratically and reaches its target at 0.7 s, since 0.7² / 0.49 = 1.
		timePassed = Mathf.Min(m_ActivationTimer, 0.7f);
		//Move speed towards target speed over time
		m_Speed = Vector3.Lerp(m_OriginalSpeed, m_SpeedAfterPickup, timePassed * timePassed / 0.49f);
		
		//Add the velocity from the ball when hitting
		m_Speed += m_BallVelocity * 1.1f;
		//Keep the original movement on top
		m_Speed += m_OriginalSpeed;
		
		//Mark the pickup as finished
		if (m_ActivationTimer > 1f) {
			m_Activated = 2;
		}
		
		//Do the actual moving
		base.Update ();
	}
}
