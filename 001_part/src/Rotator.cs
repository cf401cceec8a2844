/*
 * Turns the object about its local Y axis by an angle that grows with time and m_Speed.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {
	
	public float m_Speed = 1.0f;
		
	void FixedUpdate () {
		Quaternion q;
		q = Quaternion.AxisAngle(new Vector3(0.0f, 1.0f, 0.0f), m_Speed * Time.time * 2.0f);
		transform.localRotation = q;
	}
}
