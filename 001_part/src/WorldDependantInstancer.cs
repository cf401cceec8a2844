/*
 * Once, in Awake, spawns the particle-effect prefab for the current world as a child at this
 * object's origin. It does nothing when the "ParticleFX" preference is 0; an unset preference
 * counts as 1. A world missing from the switch, or one whose slot is empty, spawns nothing.
 */
using UnityEngine;

public class WorldDependantInstancer : MonoBehaviour {
	
	public GameObject m_NewMexico;
	public GameObject m_Underwater;
	public GameObject m_Monster;
	public GameObject m_Montezuma;
	public GameObject m_Ancient;
	public GameObject m_ScreamPark;

	void Awake() {
		if (PlayerPrefs.GetInt("ParticleFX", 1) == 0)
			return;
		
		Level.World world = MapInfo.GetWorld();
		
		GameObject particleFx = null;
		switch (world) {
			case Level.World.underwater:
				particleFx = m_Underwater;
				break;
			case Level.World.newmexico:
				particleFx = m_NewMexico;
				break;
			case Level.World.montezuma:
				particleFx = m_Montezuma;
				break;
			case Level.World.screampark:
				particleFx = m_ScreamPark;
				break;
			case Level.World.themonster:
				particleFx = m_Monster;
				break;
			case Level.World.ancient:
				particleFx = m_Ancient;
				break;
		}
		
		if (particleFx != null) {
			GameObject instance = (GameObject)GameObject.Instantiate(particleFx);
			instance.transform.parent = transform;
			// Set after parenting, so a local zero places the effect exactly on this object.
			instance.transform.localPosition = new Vector3(0,0,0);
		}
			
	}
}
