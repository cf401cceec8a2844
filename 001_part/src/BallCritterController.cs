/*
 * Drives the critter's reactions to the ball it rides: hard bumps, level completion and falling
 * out play animations with randomly chosen sounds. Update watches the ball's recent velocity to
 * move the critter into idle and sleeping states. One timer, m_StartTime, is reset whenever the
 * ball moves or a state ends, so idle needs 5 and sleep 10 quiet seconds from the last reset.
 */
using UnityEngine;

public class BallCritterController : MonoBehaviour
{
    //refers to the mesh container
    public GameObject m_Critter;
    public GameObject m_CritterPivot;
    //the OUCH happens after a certain speed is reached
    private float m_OuchSpeed = 8f;
    /// <summary>
    /// Set in Awake to m_OuchSpeed squared, 64 with the default of 8.
    /// </summary>
    private float m_OuchSpeedSqr = 0f;
    private BallController m_Ball = null;
    float m_StartTime = 0;
    float m_IdleStartTime = 0;
    //to get rid of last-frame-animation on stopping
    public TransformComponent m_CritterAnimationPivot;
    bool m_IsSleeping = false;
    bool m_IsIdle = false;
    bool m_IsPivoted = false;


    public AudioClip m_Hit1;
    public AudioClip m_Hit2;
    public AudioClip m_Hit3;
    public AudioClip m_Fallout1;
    public AudioClip m_Fallout2;
    public AudioClip m_Timeout1;
    public AudioClip m_Timeout2;
    public AudioClip m_Ledge1;
    public AudioClip m_Ledge2;
    public AudioClip m_Ledge3;
    public AudioClip m_Idle1;
    public AudioClip m_Idle2;
    public AudioClip m_Idle3;
    public AudioClip m_snore;
    public AudioClip m_Happy1;
    public AudioClip m_Happy2;
    public AudioClip m_YeeHaa1;
    public AudioClip m_YeeHaa2;

    private float m_IdleTime = 5f;
    private float m_SleepTime = 10f;
    private float m_NextIdleOffset = 0f;
    private float m_NextSleepOffset = 0f;

    void PlayRandomized(AudioClip[] clips)
    {
        // With three clips the index comes out as 0, 1 or 2; an empty array has no valid index.
        int clip_index = (int)Mathf.Floor(Random.RandomRange(0, clips.Length));
        audio.PlayOneShot(clips[clip_index]);
    }

    void Awake()
    {
        m_Ball = GetComponent (typeof (BallController)) as BallController;
        m_OuchSpeedSqr = m_OuchSpeed * m_OuchSpeed;
        m_StartTime = Time.time;
    }
	
	void BallBumped ( BallController.BumpInfo bump )
	{
		// The bump speed is compared with the squared threshold, so a bump with speed 70 plays
		// Ouch and one with 50 does not.
		if ( bump.speed > m_OuchSpeedSqr )
		{
			m_CritterPivot.animation.Play( "Ouch" );
			PlayRandomized(new AudioClip[]{m_Hit1,m_Hit2,m_Hit3});
		}
	}
	// anims and sounds
	
	void LevelComplete()
	{
        Play("ExitHappy");
        PlayRandomized(new AudioClip[] { m_Happy1, m_Happy2, m_YeeHaa1, m_YeeHaa2 });
	}
	
	void FallOut()
	{
        Play("Fallout");
        if (Random.RandomRange(0f, 1f) > 0.5f)
            PlayRandomized(new AudioClip[] { m_Fallout1, m_Fallout2 });
	}
	
    			
	
	// COMMON ANIM API ///////////////////////////
	void Play ( string anim ) { m_Critter.animation.Play( anim ); }
	void PlayQueued(string anim){ m_Critter.animation.PlayQueued(anim); }
	void StopAnimation() { m_Critter.animation.Stop(); }

	void Update()
	{
		// Squared magnitude, so 0.0001 below means a speed under 0.01 and 1.0 a speed under 1.
		float recentVelocity = m_Ball.GetRecentVelocity().sqrMagnitude;
		bool ballActive =  !m_Ball.IsSteering() && m_Ball.IsActive();
		bool sleeping = recentVelocity < 0.0001f && Time.time > m_StartTime + m_SleepTime;
		bool idle = recentVelocity < 1.0f && Time.time > (m_StartTime + m_IdleTime);

		// Sleep is tested before idle, so after 10 still seconds the sleep branch runs while
		// m_IsIdle stays set from the 5 second mark.
		if ( ballActive && sleeping ) {
			if(!m_IsSleeping) {
				SleepingStarts();
				m_IsSleeping = true;
			}
		} else if(m_IsSleeping) {
			SleepingEnds();
			m_NextSleepOffset = 10f;
			m_IsSleeping = false;
			// A small velocity just evolved. Restart sleeping count.
			m_StartTime = Time.time;
        } else if ( ballActive && idle )
		{
			if(!m_IsIdle) {
				IdleStarts ();
				m_IsIdle = true;
			}
		} else if ( m_IsIdle ) {
			m_NextIdleOffset = 5f;
			m_IsIdle  = false;
			m_StartTime = Time.time;
		} else if ( !ballActive || recentVelocity > 0.1f ) {
				m_StartTime = Time.time;
		}
		
		// Rotate out of sync?
		if(m_IsPivoted != m_Critter.animation.isPlaying) {
			// new animation starting? stuff forward N turns, to fix last-frame-animation issues
			m_CritterAnimationPivot.RotateAround(m_CritterAnimationPivot.TransformDirection(Vector3.up), 3.1415925f);
			m_IsPivoted = !m_IsPivoted;
		}
	}
	
	void IdleStarts()
	{
        float chance = Random.RandomRange(0f, 1f);
		PlayRandomized(new AudioClip[]{m_Idle1,m_Idle2,m_Idle3});
		// One roll picks the animation: above 0.8 Idle3 (20%), above 0.5 Idle2 (30%), else Idle1
		// (50%); the sound is picked separately.
		if ( chance  > 0.8f )
			Play("Idle3");
		else if(chance > 0.5f)
			Play("Idle2");
		else
			Play("Idle1");
	}
	
	void SleepingStarts()
	{
        float chance = Random.RandomRange(0f, 1f);
        if (chance > 0.6f)
            Play("FallingAsleep2");
        else
            Play("FallingAsleep1");
		PlayQueued("Sleeping");
		// redundant data!
		m_Ball.SetSleeping(true);
	}
	
	void SleepingEnds()
	{
        // Stopping first clears the queued Sleeping loop, so WakingUp is not left waiting behind
        // it.
        StopAnimation();
		PlayQueued("WakingUp");
		m_Ball.SetSleeping(false);
	}
}
