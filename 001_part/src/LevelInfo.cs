/*
 * Holds per-level tuning read by the cameras; singleton points at the last constructed instance,
 * and levelRadius sizes the fly-in and game-over distances.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {



	public float completionTime = 60;
	public float levelRadius = 50;
	public Level.World world = Level.World.newmexico;

	public static LevelInfo singleton;
	public float flyinGamma = 2;
	public float flyinRotation = 3;
	public float heightDiff = 0.15f;
	public Material skybox;
	public Animation flyinAnimation;
	
	LevelInfo() {
		singleton = this;
	}
	
	void DrawGizmos () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, levelRadius);
	}
}
