/*
 * Maps up to twelve inspector-set names to assets and instantiates the asset whose name matches.
 * InstantiateVariationSoft checks slots 0 to 11 in order and returns a clone of the first match,
 * or null when no name matches. InstantiateGameObject wraps that lookup and throws instead of
 * returning null.
 */
using UnityEngine;

public class VariationHolder : MonoBehaviour {
	public string name0;
	public Object object0;

	public string name1;
	public Object object1;

	public string name2;
	public Object object2;

	public string name3;
	public Object object3;

	public string name4;
	public Object object4;

	public string name5;
	public Object object5;

	public string name6;
	public Object object6;

	public string name7;
	public Object object7;

	public string name8;
	public Object object8;

	public string name9;
	public Object object9;

	public string name10;
	public Object object10;

	public string name11;
	public Object object11;

	public Object InstantiateVariationSoft(string name) {
		// The first match wins: if two slots share a name, the lower-numbered slot is cloned.
		if (name0 == name) { return Instantiate(object0); }
		if (name1 == name) { return Instantiate(object1); }
		if (name2 == name) { return Instantiate(object2); }
		if (name3 == name) { return Instantiate(object3); }
		if (name4 == name) { return Instantiate(object4); }
		if (name5 == name) { return Instantiate(object5); }
		if (name6 == name) { return Instantiate(object6); }
		if (name7 == name) { return Instantiate(object7); }
		if (name8 == name) { return Instantiate(object8); }
		if (name9 == name) { return Instantiate(object9); }
		if (name10 == name) { return Instantiate(object10); }
		if (name11 == name) { return Instantiate(object11); }
		return null;
    }
    
	/// <summary>
	/// Uses the same slot order, but places the clone at pos with rotation rot.
	/// </summary>
	public Object InstantiateVariationSoft(string name, Vector3 pos, Quaternion rot) {
		if (name0 == name) { return Instantiate(object0, pos, rot); }
		if (name1 == name) { return Instantiate(object1, pos, rot); }
		if (name2 == name) { return Instantiate(object2, pos, rot); }
		if (name3 == name) { return Instantiate(object3, pos, rot); }
		if (name4 == name) { return Instantiate(object4, pos, rot); }
		if (name5 == name) { return Instantiate(object5, pos, rot); }
		if (name6 == name) { return Instantiate(object6, pos, rot); }
		if (name7 == name) { return Instantiate(object7, pos, rot); }
		if (name8 == name) { return Instantiate(object8, pos, rot); }
		if (name9 == name) { return Instantiate(object9, pos, rot); }
		if (name10 == name) { return Instantiate(object10, pos, rot); }
		if (name11 == name) { return Instantiate(object11, pos, rot); }
		return null;
    }

	public GameObject InstantiateGameObject(string name) {
		var obj = InstantiateVariationSoft(name) as GameObject;
		// The `as` cast also yields null when the matched asset isn't a GameObject, so that case
		// throws as well.
		if (obj == null) {
			throw new System.Exception ("Couldn't instantiate game object named: " + name);
		}
		return obj;
    }
    
	public GameObject InstantiateGameObject(string name, Vector3 pos, Quaternion rot) {
		var obj = InstantiateVariationSoft(name, pos, rot) as GameObject;
		if (obj == null) {
			throw new System.Exception ("Couldn't instantiate game object named: " + name);
		}
		return obj;
	}
}
