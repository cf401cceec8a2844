using UnityEngine;

// This script moves the game object
// it is used and overridden by the platforms and pickups
public class ObjectMover : MonoBehaviour {
	public Vector3 m_Speed;
	public Vector3 m_RotationSpeed;

	/// <summary>
	/// Rotation applies about x, then y, then z in local space each frame, then translation by
	/// m_Speed per second.
	/// </summary>
	public void Update () {
		Transform t = transform;
		float dt = Time.deltaTime;
		
		// m_RotationSpeed is in degrees per second, so it is converted to radians for AxisAngle.
		Vector3 amountToRotate = m_RotationSpeed * dt * Mathf.Deg2Rad;
		Quaternion rot = t.localRotation;
		rot *= Quaternion.AxisAngle(Vector3.right, amountToRotate.x);
		rot *= Quaternion.AxisAngle(Vector3.up, amountToRotate.y);
		rot *= Quaternion.AxisAngle(Vector3.fwd, amountToRotate.z);
		t.localRotation = rot;
		
		t.localPosition += m_Speed * dt;
	}
}
