/*
 * Rewards a quick move between a paired CoolMoveBegin trigger and this one. If this trigger is hit
 * less than m_TriggerTime seconds after the begin trigger's recorded time, it spawns a ring of
 * stars, shows a message and plays a sound. After kStarRemoveTime seconds it destroys the star
 * placement.
 */
using UnityEngine;
using System;

public class CoolMoveEnd : EnterExitTrigger {

	const float kPlaceRadius = 2;
	const float kStarRemoveTime = 10.0f;
	
	public CoolMoveBegin m_MoveBegin;
	public Transform m_StarPlacement;
	public Transform m_StarsHolderPrefab;
	public GameObject m_StarPrefab;
	
	public AudioClip m_Sound;

	public float m_TriggerTime = 2.0f;
	public string m_Message = "Smooth Move!";
	public int m_StarCount = 5;
	
	float m_EnterTime = -1;
	
	bool CollisionEvent(Collider other) {
		// m_EnterTime stays -1 until the reward fires and is never reset, so the reward fires at
		// most once, and only after the begin trigger was entered.
		if (m_EnterTime == -1 && m_MoveBegin.m_EnterTime != -1) {
			float timeDifference = Mathf.Abs (m_MoveBegin.m_EnterTime - Time.time);
			Console.WriteLine ("TriggerTime {0}", timeDifference);
			if (timeDifference < m_TriggerTime) {
				m_EnterTime = Time.time;
				
				Invoke ("PlaceStars", 0.0f);
			}
		}
		
		return true;
	}

	void PlaceStars () {
		for (int i=0;i<m_StarCount;i++) {
			GameObject star = (GameObject)Instantiate(m_StarPrefab);
			Transform starHolder = (Transform)Instantiate(m_StarsHolderPrefab);
			
			starHolder.parent = m_StarPlacement;
			starHolder.localPosition = Vector3.zero;
			
			// Spreads the holders evenly around the circle in radians: with 5 stars, i = 2 gives
			// 2/5*2π ≈ 2.51, or 144 degrees.
			float angle = (float)i / (float)m_StarCount*2*Mathf.PI;
			
			starHolder.localRotation = Quaternion.AxisAngle (Vector3.up, angle);

			// The holder prefab needs a child with its own child, and that grandchild carries the
			// star.
			star.transform.parent = starHolder.GetChild (0).GetChild (0);
			star.transform.localPosition = Vector3.zero;
			star.transform.localRotation = Quaternion.identity;
		}
		
		if (m_Message != "")
			GameManager.singleton.BroadcastMessage ("PlayTextAnimation", m_Message);
		if (m_Sound != null)
			AudioSource.PlayClipAtPoint (m_Sound, m_StarPlacement.position, 1);
		Invoke ("RemoveStars", kStarRemoveTime);
	}
	
	void RemoveStars() {
		// Destroying the placement also removes every holder parented under it.
		DestroyObject(m_StarPlacement.gameObject);
	}

}
