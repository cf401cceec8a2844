using UnityEngine;

public partial class BallController
{
	/**
	 * Finds the level pivot, sets up the critter root and memorizes the collider defaults.
	 * The critter is the first child of critterPivot; a new root transform is put between them,
	 * and UpdateCritter keeps that root at the inverse of the pivot rotation.
	 */
	void Start()
	{
		levelPivot = GameObject.FindGameObjectWithTag("GooLevelPivot").GetComponent(typeof(LevelTilter)) as LevelTilter;
		
		critter = critterPivot.GetChild(0);
		Transform critterRoot = new GameObject("Critter Root").transform;
		critterRoot.parent = critterPivot.transform;
		critterRoot.localPosition = Vector3.zero;
		critter.transform.parent = critterRoot;
		critterPivotInverse = critterRoot;
		
		MemorizeDefaults();
		
		// Gravity already runs before StartPlay, so the ball settles during the fly-in.
		beforePlay = true;
		fwd = Vector3.fwd;
		contactNormal = Vector3.up;
		contactNormalUntilted = Vector3.up;
		crawlNormal = Vector3.up;
		latticeUp = Vector3.up;
		levelPivotTilt = Quaternion.identity;
	}
}
