/*
 * Hides its children at graphics quality 0 and shows them otherwise, reading the
 * "UnityGraphicsQuality" pref with 3 as default. Update then switches the component off.
 */
using UnityEngine;

public class QualityDisabler : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		var encoded = PlayerPrefs.GetInt("UnityGraphicsQuality", 3);
		GraphicsChanged(encoded);
	}

	void Update()
	{
		enabled = false;
	}
	
	public void GraphicsChanged (int level) {
		switch (level)
		{
		case 0:
			SetChildrenActive(false);
			break;
		default:
			SetChildrenActive(true);
			break;
		}
	}
}
