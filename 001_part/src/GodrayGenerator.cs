/*
 * Every m_Interval seconds, spawns a copy of m_Source 10 units in front of the first object tagged
 * "Camera", at this object's height, and parents the copy here. Spawn schedules itself again each
 * time, so copies keep appearing.
 */
using UnityEngine;

public class GodrayGenerator : MonoBehaviour {
	
	public GameObject m_Source;
	public float m_Interval = 1.0f;
	
	private Vector3 oldPos;
	private GameObject m_Camera;

	void Awake()
	{
		Invoke("Spawn", m_Interval);
	}
	
	void Spawn() {
		m_Camera = GameObject.FindGameObjectsWithTag("Camera")[0];
		
		Vector3 spawnPos = m_Camera.transform.TransformPoint(new Vector3(0, 0, 10));
		spawnPos.y = transform.position.y;
		
		GameObject instance = (GameObject)GameObject.Instantiate(m_Source);
		instance.transform.position = spawnPos;			
		instance.transform.parent = transform;

		Invoke("Spawn", m_Interval);
	}
}
