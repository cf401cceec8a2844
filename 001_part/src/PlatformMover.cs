/*
 * Swings the platform sinusoidally along direction, rotated by its own transform, about its start
 * position.
 */
using UnityEngine;

public class PlatformMover : MonoBehaviour {
	public float offset;
	public float frequency;
	public Vector3 direction;

	private float pos;
	private Vector3 origPos;
	private float timeScale;
		
	void Start()
	{
		origPos = transform.localPosition;
		// frequency acts as the period in seconds: 4 gives about 1.57 rad/s, one cycle per 4 s,
		// and the trigger cuts it to 3 s.
		timeScale = 2.0f * Mathf.PI / frequency;
		pos = offset * timeScale;
	}
	
	public void FixedUpdate () {
		pos += Time.deltaTime * timeScale;
		
		Vector3 net = transform.TransformDirection(direction*Mathf.Sin(pos));
		transform.localPosition = origPos;
		transform.position += net;
		
	}

	public void DoActivateTrigger()
	{
		if (enabled == false)
		{
			enabled = true;
		}
		else
		{
			// hasten the platform!
			frequency *= 0.75f;
			timeScale = 2.0f * Mathf.PI / frequency;
		}
	}
}
