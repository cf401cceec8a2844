/*
 * Shows a star count as the text of textMesh.
 */
using UnityEngine;

public class HUDStarCounter : MonoBehaviour {
	public HUDStarCounter () {}
	
	void SetStars (int stars) {
		textMesh.text = stars.ToString();
	}
}
