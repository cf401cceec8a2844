using UnityEngine;

// placeable linked to events
// plays sound on synched time

public class SoundTrigger : MonoBehaviour 
{
	public float m_Beat = 10f;
	public float m_BeatOffset = 1f;
	
	
	// called in editor when GOComponent is added
	void Reset () 
	{
		// New triggers start disabled; the beat defaults to the clip length so repeats line up
		// back to back.
		enabled = false;
		if (audio != null && audio.clip != null)
		{
			m_Beat = audio.clip.length;
		}
	}
	
	
	void DoActivateTrigger()
	{
		PlaySound();
		float now = Time.time;		
		float nextTime = now + m_Beat;
		// Rounds up to the next beat boundary at least one beat ahead: beat 10, offset 1, now 13
		// gives next 31.
		float next = Mathf.Ceil ((nextTime - m_BeatOffset) / m_Beat) * m_Beat + m_BeatOffset;
		InvokeRepeating( "PlaySound", next - now, m_Beat );
	}
	
	void PlaySound()
	{
		audio.Play();
	}
}
