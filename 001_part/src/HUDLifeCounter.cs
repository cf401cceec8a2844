/*
 * Shows the life count given to SetLifeCounter as this object's TextMesh text.
 */
using UnityEngine;

public class HUDLifeCounter : MonoBehaviour {

	void SetLifeCounter(int lives) {
		TextMesh label = GetComponent(typeof(TextMesh)) as TextMesh;
		label.text = lives.ToString();
	}
}
