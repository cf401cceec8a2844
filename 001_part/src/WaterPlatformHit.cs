/*
 * Makes a platform sink while something touches it and float back up afterwards. CollisionEvent
 * deepens the sink and re-enables the component. While enabled, Update raises the platform once
 * 0.5 s pass without a hit, and disables itself when the platform is back at its starting height.
 */
using UnityEngine;

class WaterPlatformHit : MonoBehaviour
{
	public float m_SinkDistance = 0.1f;
	public float m_SinkTime = 0.1f;
    public float m_FloatTime = 0.3f;
    public GameObject m_Particles;
    private float lastHit = 0f;
    private float amount = 0f;
	private Vector3 origPos;
	
	bool CollisionEvent(Collider other)
	{		
		// Sinks at m_SinkDistance / m_SinkTime per second of frame time; the defaults, 0.1 / 0.1,
		// give 1 unit per second, capped at 0.1.
		amount += Time.deltaTime / m_SinkTime * m_SinkDistance;
        lastHit = Time.time;
		if (amount > m_SinkDistance) {
			amount = m_SinkDistance;
		}
		enabled = true;
		
		return false;
	}
	
	void Awake ()
	{
		origPos = transform.position;
	}
	
	void Update ()
	{
		if (lastHit + 0.5f < Time.time) {
			amount -= Time.deltaTime / m_FloatTime * m_SinkDistance;
		}
		if (amount < 0) {
			amount = 0;
			enabled = false;
		}
		transform.position = origPos + new Vector3(0, -amount, 0);
    }
}
