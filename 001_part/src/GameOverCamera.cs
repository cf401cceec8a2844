/*
 * Orbits the game-over camera around a look-at point that eases back and forth between the level
 * centre and the respawn point. The orbit distance shrinks from 1.4·levelRadius to 10 units as the
 * point nears the respawn. Awake caches both points once, and Update derives everything else from
 * the elapsed time m_Time.
 */
using UnityEngine;

public class GameOverCamera : MonoBehaviour {

	private const float kOneRevolution = 10.0f;
    private const float kRespawnLevelCenterMove = 4.12f;
    private const float kUpAngle = -0.4f;
    private const float kRespawnPointDistance = 10;

	private float m_Distance = 60.0f;
	private float m_LevelCenterDistance = 60.0f;

	private float m_Time;

	private Vector3 m_LevelCenter;
	private Vector3 m_Respawn;

	void Awake () {
		transform.parent = GameManager.singleton.transform;
		m_Time = 0;
		TransformComponent respawn = GameObject.FindGameObjectWithTag("Respawn").transform;
		m_Respawn = respawn.transform.position;
		var levelCenter = GameObject.FindGameObjectWithTag("LevelCenter");
		if (levelCenter != null) {
			m_LevelCenter = levelCenter.transform.position;
		} else {
			m_LevelCenter = m_Respawn;
		}
		var levelInfo = LevelInfo.singleton;
		var skybox = GetComponent(typeof(Skybox)) as Skybox;
		if (levelInfo != null) {
			skybox.material = levelInfo.skybox;
			m_LevelCenterDistance = levelInfo.levelRadius*1.4f;
		} else {
			skybox.material = null;
		}
	}

	void Update () {  
		// 0 at the level centre and 1 at the respawn, with each leg taking 4.12 seconds.
		var lerp_level = SmoothUnitPingPong(m_Time,kRespawnLevelCenterMove);
		var centerOfLookAt = Vector3.Lerp(m_LevelCenter, m_Respawn, lerp_level);
		Debug.DrawLine(m_Respawn, centerOfLookAt, Color.white);
		m_Distance = Mathf.Lerp(m_LevelCenterDistance, kRespawnPointDistance,lerp_level);
        m_Time += Time.deltaTime;
        // One full orbit every 10 seconds.
        var orbittime = m_Time*(2*Mathf.PI) / kOneRevolution;
        Quaternion rot = Quaternion.AxisAngle(Vector3.up,orbittime);
		rot *= Quaternion.AxisAngle(Vector3.right, kUpAngle);
		transform.position = rot * (Vector3.fwd * m_Distance)+centerOfLookAt;
		transform.rotation = Quaternion.LookRotation(rot * -Vector3.fwd, Vector3.up);
	}

	private static float Repeat(float t, float length) {
		// Floor-based remainder that stays in [0, length) even for negative t, so Repeat(-1, 4) =
		// 3.
		return t - Mathf.Floor(t / length) * length;
	}

	private static float PingPong(float t, float length) {
		t = Repeat(t, length * 2.0f);
		// Triangle wave of period 2·length; with length 4.12, t = 5 gives 4.12 − 0.88 = 3.24.
		return length - Mathf.Abs(t - length);
	}

	private static float UnitPingPong(float t, float length) {
		return PingPong(t, length) / length; 
	}

	private static float SmoothUnitPingPong(float t, float length) {
		var val = PingPong(t, length) / length;
		val *= Mathf.PI;
		// (1 − cos πv)/2 keeps 0, 0.5 and 1 fixed but eases both ends.
		val = Mathf.Cos(val+Mathf.PI) + 1;
		return val*0.5f;
	}
}
