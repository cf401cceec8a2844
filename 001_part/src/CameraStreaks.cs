/*
 * Samples m_Animation at a time equal to the parent camera's speed, so the object's pose tracks
 * that speed.
 */
using UnityEngine;

public class CameraStreaks : MonoBehaviour
{
	public Animation m_Animation;
	public float m_LookAhead = 1.0f;
    
	private void Update ()
	{
		gameObject.SampleAnimation(m_Animation, gameObject.transform.parent.camera.velocity.magnitude);
	}
}
