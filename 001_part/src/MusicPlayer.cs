/*
 * Plays background music and fades its volume toward m_TargetVolume. The public calls set the
 * target, pick a clip and enable the component. Update then moves audio.volume toward the target
 * each frame and disables itself once the target is reached. Awake loads the intro clip and starts
 * it after 3.5 seconds.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer singleton;

    public float m_MusicVolume = 1.0f;
    float m_TargetVolume = 1.0f;

    public AudioClip m_DefaultMainMusic;
	public AudioClip m_IntroMusic;
    public AudioClip m_GameOverMusic;

    public AudioClip m_UnderwaterMusic;
    public AudioClip m_NewMexicoMusic;
    public AudioClip m_ScreamparkMusic;
    public AudioClip m_TheMonsterMusic;
    public AudioClip m_MontezumaMusic;
    public AudioClip m_AncientMusic;
	
    MusicPlayer()
    {
        singleton = this;
    }

    public void SetVolume(float volume)
    {
        float targetVolume = volume;

        m_TargetVolume = targetVolume;
        m_MusicVolume = targetVolume;
        // Time.deltaTime shrinks with timeScale, so below 0.4 the volume is set directly instead
        // of waiting on the fade.
        if (Time.timeScale < 0.4f)
        {
            audio.volume = m_MusicVolume;
        }

        enabled = true;
    }

    public void FallOut()
    {
        m_TargetVolume = 0.0f;
        enabled = true;
    }

    public void GetReady()
    {
        m_TargetVolume = m_MusicVolume;
        enabled = true;
    }
	
	public void GameOver(){
		
        m_TargetVolume = m_MusicVolume;
		audio.clip = m_GameOverMusic;
		audio.Play();
		enabled = true;
	}
	
	public AudioClip GetMusic(Level.World world){
		switch (world){
		case Level.World.underwater: return m_UnderwaterMusic;
		case Level.World.newmexico: return m_NewMexicoMusic;
		case Level.World.screampark: return m_ScreamparkMusic;
		case Level.World.themonster: return m_TheMonsterMusic;
		case Level.World.montezuma: return m_MontezumaMusic;
		case Level.World.ancient: return m_AncientMusic;
			
		// A null result makes StartWorld fall back to m_DefaultMainMusic.
		default : return null;
		}
	}

    public void StartWorld(Level.World world)
    {
		AudioClip music = m_DefaultMainMusic;
        if (GetMusic(world) != null)
            music = GetMusic(world);
		
        // The clip only restarts when it differs, so staying in a world keeps its music playing.
        if (audio != null && audio.clip != music)
        {
            audio.clip = music;
            audio.Play();
        }
        
        // force a new one to start.
        enabled = false;
        enabled = true;
    }
	
	private void Awake(){
        m_TargetVolume = m_MusicVolume;
		
		audio.clip = m_IntroMusic;
		Invoke("StartPlay", 3.5f);
	}
	
	void StartPlay(){
		audio.Play();
	}

    void Update()
    {
        float currentVolume = audio.volume;
        float dt = 1.0f * Time.deltaTime;
        if (currentVolume > m_TargetVolume)
        {
            // Fades down at 2.5 per second and up at 1 per second. Going from volume 1 to target 0
            // takes 0.4 seconds; going back up takes a full second.
            currentVolume -= dt * 2.5f;
            if (currentVolume < m_TargetVolume)
            {
                enabled = false;
                currentVolume = m_TargetVolume;
            }
        }
        else
        {
            // This branch also runs when the volume already equals the target, which clamps the
            // volume and disables the component.
            currentVolume += dt;
            if (currentVolume > m_TargetVolume)
            {
                enabled = false;
                currentVolume = m_TargetVolume;
            }
        }

        audio.volume = currentVolume;
    }
}
