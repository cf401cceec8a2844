/*
 * Plays one-shot clips for game events on this object's AudioSource, choosing get-ready and
 * level-complete clips at random from three each.
 */
using UnityEngine;

public class EventSoundController : MonoBehaviour
{
	public AudioClip getReady1;
	public AudioClip getReady2;
	public AudioClip getReady3;
	public AudioClip levelComplete1;
	public AudioClip levelComplete2;
	public AudioClip levelComplete3;
	public AudioClip fallOut;
	public AudioClip timeOut;
	public AudioClip hurryUp;
	public AudioClip extraLife;

	AudioClip[] getReadys = {null, null, null};
	AudioClip[] levelCompletes = {null, null, null};
	
	void Awake()
	{
		// C# field initialisers cannot read instance fields, so the clips are copied into the
		// arrays here.
		getReadys[0] = getReady1;
		getReadys[1] = getReady2;
		getReadys[2] = getReady3;
		levelCompletes[0] = levelComplete1;
		levelCompletes[1] = levelComplete2;
		levelCompletes[2] = levelComplete3;
	}
	
	void PlayRandom(AudioClip[] array)
	{
		// The integer overload excludes the upper bound, so i is 0, 1 or 2.
		int i = Random.RandomRange(0, array.Length);
		audio.PlayOneShot(array[i]);
	}
	
	void GetReady()
	{
		PlayRandom(getReadys);
	}
	
	void LevelComplete()
	{
		PlayRandom(levelCompletes);
	}
	
	void FallOut()
	{
		audio.PlayOneShot(fallOut);
	}
	
	void TimeOut()
	{
		audio.PlayOneShot(timeOut);
	}
	
	void HurryUp()
	{
		// Only these two events skip silently when no clip is set.
		if (hurryUp != null)
		{
			audio.PlayOneShot(hurryUp);
		}
	}
	
	void ExtraLife()
	{
		if (extraLife != null)
		{
			audio.PlayOneShot(extraLife);
		}
	}
	
	
}
