/*
 * Drives the ball's audio: looping roll, fall and sleep sounds whose volumes follow the ball state
 * each frame, plus one-shot clips for bumps, jumps and state changes. Awake clones
 * soundSourceObject once per looping clip, storing the clip and its AudioSource at the index given
 * by the k constants, and adds one more clone for one-shots. Each LateUpdate clears every target
 * volume and sets the ones the current state calls for. FadeTo then moves each source toward its
 * target, and SetSounds starts or stops the source when its volume leaves or reaches zero. Bumps
 * map impact speed onto three clips with OneShotSelector, which uses the same speed bands as
 * SoundSelector.
 */
using UnityEngine;

public class BallSoundController : MonoBehaviour{
	
	/// <summary>
	/// Indices into m_Sounds, m_SoundSources and m_TargetVolumes; each slot holds one looping clip.
	/// </summary>
	const int kHardRoll1 = 0;	
	const int kHardRoll2 = 1;	
	const int kHardRoll3 = 2;
	
	const int kSoftRoll = 3;	
	const int kSoftSteady = 4;
	
	const int kFalling = 5;
	
	const int kSoftHit1 = 6;
	const int kSoftHit2 = 7;
	const int kSoftHit3 = 8;
	
	const int kHardHit1 = 9;
	const int kHardHit2 = 10;
	const int kHardHit3 = 11;

	const int kSleepy = 12;
	
	/// <summary>
	/// Length of the three parallel arrays; the loops in LateUpdate run over indices 0 to 12.
	/// </summary>
	const int kSoundsEnd = 13;
	
	public AudioClip hardHit1;	
	public AudioClip hardHit2;	
	public AudioClip hardHit3;	
	public AudioClip hardRoll1;	
	public AudioClip hardRoll2;	
	public AudioClip hardRoll3;	
	public AudioClip softRoll;
	public AudioClip softHit1;	
	public AudioClip softHit2;	
	public AudioClip softHit3;	
	public AudioClip softSteady;
	public AudioClip falling;
	
	public GameObject soundSourceObject;
	public AudioClip stateToSoft;
	public AudioClip stateToHard;
	public AudioClip jumpTakeoff;
	public AudioClip rollOffEdge;
	public AudioClip alienSleepy;
					
	/// <summary>
	/// The hit and roll settings are passed as (baseFac, thres1, fade1, thres2, fade2) to
	/// OneShotSelector and SoundSelector, which turn a speed into clip weights.
	/// </summary>
	public float hardHit1Threshold = 4.0f;
	public float hardHit2Threshold = 8.0f;
	public float hardHit1Fade = 4.0f;
	public float hardHit2Fade = 8.0f;
	public float hardHitMinSpeed = 10.0f;
	
	public float hardRollMinSpeed = 4.0f;
	public float hardRoll1Threshold = 10.0f;
	public float hardRoll1Fade = 3.0f;
	public float hardRoll2Threshold = 20.0f;
	public float hardRoll2Fade = 3.0f;
	
	public float softRollFade = 1.0f;
	
	public float softHitMinSpeed = 10.0f;
	public float softHit1Threshold = 20.0f;
	public float softHit1Fade = 50.0f;
	public float softHit2Threshold = 20.0f;
	public float softHit2Fade = 90.0f;
	
	public float softSteadyFadeTime = 1.0f;
		
	public float fallingFadeTime = 1.0f;
	public float fallingMaxVel = 6.0f;
	
	/// <summary>
	/// When nonzero, replaces the speed that LateUpdate uses for roll mixing.
	/// </summary>
	public float dbgAngSpeed = 0.0f;	
	/// <summary>
	/// Volume change per second in FadeTo; at 10 a source goes from 0 to 1 in a tenth of a second.
	/// </summary>
	public float fadeSpeed = 10.0f;
	
	/// <summary>
	/// Parallel arrays sized kSoundsEnd and filled by AddSoundSource; a slot stays null when its
	/// clip is unassigned, and FadeTo then skips it.
	/// </summary>
	AudioClip[] m_Sounds = new AudioClip[]{null, null, null, null, null, null, null, null, null, null, null, null, null};
	AudioSource[] m_SoundSources = new AudioSource[]{null, null, null, null, null, null, null, null, null, null, null, null, null};

	
	/// <summary>
	/// Per-frame goal volume for each slot, reset to 0 at the start of LateUpdate.
	/// </summary>
	float[] m_TargetVolumes = new float[]{0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f};
	AudioSource m_OneShot;
	
	/// <summary>
	/// Clones soundSourceObject as a child at the ball's origin and leaves the clip on it at volume
	/// 0 so that FadeTo can raise it later; soundSourceObject must carry an AudioSource.
	/// </summary>
	void AddSoundSource(AudioClip clip, int index) {
		if (clip != null) {
			GameObject g = (GameObject)GameObject.Instantiate(soundSourceObject);
			g.transform.parent = this.transform;
			g.transform.localPosition = Vector3.zero;
			g.transform.localRotation = Quaternion.identity;
			AudioSource s = g.audio;
			s.clip = clip;
			s.volume = 0;
			
			m_Sounds[index] = clip;
			m_SoundSources[index] = s;
			m_TargetVolumes[index] = 0;
		}
		else {
			UnityEngine.Debug.Log("Error making sound");
		}
	}
	
	void Awake(){
		AddSoundSource(hardRoll1, kHardRoll1);
		AddSoundSource(hardRoll2, kHardRoll2);
		AddSoundSource(hardRoll3, kHardRoll3);
		AddSoundSource(softRoll, kSoftRoll);
		AddSoundSource(softSteady, kSoftSteady);
		AddSoundSource(falling, kFalling);
		AddSoundSource(softHit1, kSoftHit1);
		AddSoundSource(softHit2, kSoftHit2);
		AddSoundSource(softHit3, kSoftHit3);
		AddSoundSource(hardHit1, kHardHit1);
		AddSoundSource(hardHit2, kHardHit2);
		AddSoundSource(hardHit3, kHardHit3);
		AddSoundSource(alienSleepy, kSleepy);
		
		// Separate source for PlayOneShot calls, kept at full volume so that the per-call volume
		// scale alone sets loudness.
		GameObject g = (GameObject)GameObject.Instantiate(soundSourceObject);
		g.transform.parent = this.transform;
		g.transform.localPosition = Vector3.zero;
		g.transform.localRotation = Quaternion.identity;
		m_OneShot = g.audio;
		m_OneShot.volume = 1.0f;
	}

	/// <summary>
	/// Only sticky and hard bumps make a sound; any other state plays nothing.
	/// </summary>
	private void BallBumped(BallController.BumpInfo bump){
		BallController b = BallController.GetBall();
		if (bump.state == BallState.Sticky) {
			OneShotSelector(bump.speed, softHitMinSpeed, kSoftHit1, kSoftHit2, kSoftHit3,
					   softHit1Threshold, softHit1Fade, softHit2Threshold, softHit2Fade);
		}
		else if (bump.state == BallState.Hard) {
			OneShotSelector(bump.speed, hardHitMinSpeed, kHardHit1, kHardHit2, kHardHit3,
					   hardHit1Threshold, hardHit1Fade, hardHit2Threshold, hardHit2Fade);
		}
	}

	private void BallJumped(bool sticky){
		m_OneShot.PlayOneShot(jumpTakeoff);
	}

	private void BecomingSticky(){
		m_OneShot.PlayOneShot(stateToSoft);
	}
	
	private void BecomingHard(){
		m_OneShot.PlayOneShot(stateToHard);
	}
			
	void LateUpdate () {
		// The BallController must sit on the parent object.
		BallController ball = transform.parent.GetComponent(typeof(BallController)) as BallController;
		
		// Clearing first means that any sound not chosen below in this frame fades out.
		for (int i = 0; i < kSoundsEnd; i++) {
			m_TargetVolumes[i] = 0;
		}
		
		BallController.SoundState soundState = ball.GetSoundState();
		
		BallState state = soundState.state;
		float speed = soundState.speed;
		float angSpeed = soundState.speed;
		
		if (dbgAngSpeed != 0) {
			angSpeed = dbgAngSpeed;
		}

		// The sleep sound layers on top of whichever state sound is chosen.
		if (ball.IsSleeping()) {
			m_TargetVolumes[kSleepy] = 0.7f;
		}
		
		if (state == BallState.InAir) {
			m_TargetVolumes[kFalling] = 1;
		}
		else if (state == BallState.LyingStill) {
		}
		else if (state == BallState.Sticky) {
			// Cross-fades steady and roll by speed: with softRollFade 1 and speed 0.4, steady
			// targets 0.6 and roll 0.4; at a speed of 1 or more, only roll plays.
			float f = angSpeed / softRollFade;
			if (f > 1) {
				f = 1;
			}
			m_TargetVolumes[kSoftSteady] = 1 - f;
			m_TargetVolumes[kSoftRoll] = f;
		}
		else if (state == BallState.Hard) {
			// With the defaults (4, 10, 3, 20, 3), speed 2 gives hardRoll1 at 0.5; speed 8 gives
			// hardRoll1 0.83 and hardRoll2 0.17; speed 15 gives hardRoll2 alone; speed 25 gives
			// hardRoll3 alone.
			SoundSelector (angSpeed, hardRollMinSpeed, kHardRoll1, kHardRoll2, kHardRoll3,
						   hardRoll1Threshold, hardRoll1Fade, hardRoll2Threshold, hardRoll2Fade);
		}
		
		// Fading runs after every target is set, so only the final targets of this frame count.
		for (int i = 0; i < kSoundsEnd; i++) {
			FadeTo(i, m_TargetVolumes[i]);
		}
		
		bool doPan = true;
		if (doPan) {
			TransformComponent t = this.transform;
			while (t.parent != null) {
				t = t.parent;
			}
			TransformComponent c = t.GetComponentInChildren(typeof(Camera)).transform;
			Vector3 perp = c.TransformDirection(new Vector3(-0.03f, 0.0f, 0));
		}
	}
	
	/// <summary>
	/// Play is called only when the source was silent, so a source that is already playing is not
	/// restarted; a zero volume stops it, and the next nonzero value starts it again.
	/// </summary>
	void SetSounds(int clip, float vol) {
		AudioSource s = m_SoundSources[clip];
			
		if (vol != 0) {
			if (s.volume == 0) {
				s.Play();
			}
			s.volume = vol;
		}
		else {
			s.volume = vol;
			s.Stop();
		}
	}
	
	/// <summary>
	/// Moves the volume toward target by fadeSpeed times the frame time, clamping so it never
	/// overshoots; with fadeSpeed 10 and a 0.02 s frame the step is 0.2. Equal values make no call.
	/// </summary>
	void FadeTo(int clip, float target) {
		if (m_SoundSources == null) {
			return;
		}
		AudioSource s = m_SoundSources[clip];
		
		if (s == null) {
			return;
		}
		
		float cur = s.volume;
		
		if (cur > target) {
			cur -= Time.deltaTime * fadeSpeed;
			if (cur < target) {
				cur = target;
			}
			SetSounds(clip, cur);
		}
		else if (cur < target) {
			cur += Time.deltaTime * fadeSpeed;
			if (cur > target) {
				cur = target;
			}
			SetSounds(clip, cur);
		}
	}	
	
	/// <summary>
	/// Plays only the highest clip whose speed mark is exceeded by value, checking from vel3 down;
	/// at or below vel1 nothing plays.
	/// </summary>
	private void OneShotChooser(float value, AudioClip clip1, AudioClip clip2, AudioClip clip3, float vel1, float vel2, float vel3) {
		if (value > vel3) {
			m_OneShot.PlayOneShot(clip3);
		}
		else if (value > vel2) {
			m_OneShot.PlayOneShot(clip2);
		}
		else if (value > vel1) {
			m_OneShot.PlayOneShot(clip1);
		}
	}
	
	/// <summary>
	/// A value below baseFac plays clip1 scaled by value/baseFac. Above it the bands run: clip1, a
	/// cross-fade to clip2 across thres1±fade1, clip2, a cross-fade to clip3 across thres2±fade2,
	/// then clip3. With the hard-hit defaults (10, 4, 4, 8, 8), a speed of 12 lands in the second
	/// fade: tween = (12−0)/16 = 0.75, so clip2 plays at 0.25 and clip3 at 0.75.
	/// </summary>
	private void OneShotSelector(float value, float baseFac, int clip1, int clip2, int clip3, float thres1, float fade1, float thres2, float fade2) {
		if (value < baseFac) {
			m_OneShot.PlayOneShot(m_Sounds[clip1], value / baseFac);
		}
		else if(value < thres1 - fade1) {
			m_OneShot.PlayOneShot(m_Sounds[clip1]);
		}
		else if(value < thres1 + fade1) {
			float tween = (value - (thres1 - fade1)) / (fade1 * 2.0f);
			m_OneShot.PlayOneShot(m_Sounds[clip1], 1-tween);
			m_OneShot.PlayOneShot(m_Sounds[clip2], tween);
		}
		else if(value < thres2 - fade2) {
			m_OneShot.PlayOneShot(m_Sounds[clip2]);
		}
		else if(value < thres2 + fade2) {
			float tween = (value - (thres2 - fade2)) / (fade2 * 2.0f);
			m_OneShot.PlayOneShot(m_Sounds[clip2], 1-tween);
			m_OneShot.PlayOneShot(m_Sounds[clip3], tween);
		}
		else {
			m_OneShot.PlayOneShot(m_Sounds[clip3]);
		}
	}
	
	/// <summary>
	/// Uses the same bands as OneShotSelector but writes target volumes for the looping sources
	/// instead of playing; in each band the weights sum to 1, except below baseFac.
	/// </summary>
	private void SoundSelector (float value, float baseFac, int clip1, int clip2, int clip3, float thres1, float fade1, float thres2, float fade2) {
		if (value < baseFac) {
			m_TargetVolumes[clip1] = value / baseFac;
		}
		else if(value < thres1 - fade1) {
			m_TargetVolumes[clip1] = 1;
		}
		else if(value < thres1 + fade1) {
			float tween = (value - (thres1 - fade1)) / (fade1 * 2.0f);
			m_TargetVolumes[clip1] = 1-tween;
			m_TargetVolumes[clip2] = tween;
		}
		else if(value < thres2 - fade2) {
			m_TargetVolumes[clip2] = 1;
		}
		else if(value < thres2 + fade2) {
			float tween = (value - (thres2 - fade2)) / (fade2 * 2.0f);
			m_TargetVolumes[clip2] = 1-tween;
			m_TargetVolumes[clip3] = tween;
		}
		else {
			m_TargetVolumes[clip3] = 1;
		}
	}
}
