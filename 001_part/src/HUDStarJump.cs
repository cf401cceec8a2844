/*
 * Plays this object's and its first child's animations, restarting neither while it is already
 * playing.
 */
using UnityEngine;

public class HUDStarJump : MonoBehaviour  
{	
	public void AddStar(int stars)
	{
		if( ! transform.GetChild(0).animation.isPlaying ) {
			transform.GetChild(0).animation.Play();
		}
		
		if( ! animation.isPlaying ) {
			animation.Play();
		}
	}
	
}
