/*
 * ExtraLife plays the extra_life animation here, the first child's default animation and this
 * object's audio.
 */
using UnityEngine;

public class HUDLifeJump : MonoBehaviour {
	void ExtraLife() {
		animation.Play("extra_life");
		transform.GetChild(0).animation.Play();
		audio.Play();
	}
}
