/*
 * Eases Time.timeScale toward a goal set by difficulty, hardcore mode or a slowmo pickup. The
 * setters change m_TimeScaleGoal and re-enable the component. FixedUpdate lerps m_TimeScale toward
 * the goal, writes Time.timeScale, and disables itself once the goal is reached. A slowmo pickup
 * schedules FadeBackToMasterTimeScale to restore the base goal. Pausing forces a zero scale while
 * keeping m_TimeScale.
 */
using UnityEngine;


public class TimeScaleManager : MonoBehaviour
{
    /// <summary>
    /// Unity calls Reset when the component is added in the editor, so the component starts
    /// disabled.
    /// </summary>
    private void Reset()
    {
        enabled = false;
    }

    private void Awake()
    {
        m_Difficulty = PlayerPrefs.GetInt( "DIFFICULTY", 1 );
        // Hardcore replaces the difficulty speed. ResetToDifficultyBase goes back to the hardcore
        // speed while hardcore is on.
        if (Application.isPlayer && PlayerState.singleton.playmode == PlayMode.hardcore)
        {
            SetHardcore(true);
        }
        else
        {
            ResetToDifficultyBase(m_Difficulty);
        }
    }

    public void SetHardcore(bool state)
    {
        m_Hardcore = state;
        ResetToDifficultyBase(m_Difficulty);
    }
    
    /// <summary>
    /// Scales by the hardcore speed when hardcore is on; for example, a slowmo goal of 0.7 becomes
    /// 0.98.
    /// </summary>
    private void SetGoal(float goal)
    {
        m_TimeScaleGoal = goal * (m_Hardcore ? m_HardcoreSpeed : 1f);
    }
    
    /// <summary>
    /// Difficulty 0, 1 or 2 maps to 0.9, 1.0 or 1.1. Hardcore ignores the difficulty and uses 1.4.
    /// </summary>
    public void ResetToDifficultyBase(int i)
    {
        m_Difficulty = i;
        if(m_Hardcore == false)
        {
            m_TimeScaleGoal = m_Difficulties[m_Difficulty];
        }
        else
        {
            m_TimeScaleGoal = m_HardcoreSpeed;
        }
    }
    
    public void PickedupSlowmo( float length )
    {
        SetGoal(kSlowDownScale);
        m_CurrentLength = length;
        enabled = true;
        
        // Cancels first, so a second pickup restarts the timer and an earlier timer cannot cut the
        // new slowmo short.
        CancelInvoke("FadeBackToMasterTimeScale");
        Invoke("FadeBackToMasterTimeScale", length);
    }

    private void FixedUpdate()
    {
        // The step grows with slowmo length, which is 1 until a slowmo is picked up. With length 0
        // it stays at 0 and the scale never moves.
        float EvalT = 6f * m_CurrentLength * Time.deltaTime;
        // Mathf.Lerp clamps the step at 1. With length 3 and a 0.02 fixed step, each call closes
        // 36% of the gap.
        m_TimeScale = Mathf.Lerp(m_TimeScale, m_TimeScaleGoal, EvalT);
        if(Mathf.Abs(m_TimeScale - m_TimeScaleGoal) < float.Epsilon)
        {
            m_TimeScale = m_TimeScaleGoal;
            enabled = false;
        }
        if (m_Paused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = m_TimeScale;
        }
    }

    
    private void FadeBackToMasterTimeScale()
    {
        ResetToDifficultyBase(m_Difficulty);
        enabled = true;
    }
    
    private void StartPlay()
    {
        FadeBackToMasterTimeScale();
    }

    private void StopPlay()
    {
        FadeBackToMasterTimeScale();
    }
    
    /// <summary>
    /// Jumps to the new scale at once instead of easing toward it.
    /// </summary>
    public void SetMasterTimeScale(float masterTimeScale)
    {
        SetGoal(masterTimeScale);
        m_TimeScale = m_TimeScaleGoal;
        enabled = true;
    }

    public void SwitchToBaseTimeScale()
    {
        ResetToDifficultyBase(m_Difficulty);
        m_TimeScale = m_TimeScaleGoal;
        enabled = true;
    }

    /// <summary>
    /// Writes Time.timeScale at once, because FixedUpdate may be disabled and would not apply the
    /// change.
    /// </summary>
    public void PausePlay(bool pause)
    {
        m_Paused = pause;
        
        if (m_Paused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = m_TimeScale;
        }
    }

	static public TimeScaleManager singleton;
    
	public float kSlowDownScale = 0.7f;
    
	private float m_TimeScale = 1f;
	private float m_TimeScaleGoal;
    private bool m_Paused = false;
    /// <summary>
    /// Keeps the last slowmo length, which also sets the speed of the fade back.
    /// </summary>
    private float m_CurrentLength = 1.0f;

    public int m_Difficulty = 1;
    public float[] m_Difficulties = new float[]{0.9f, 1.0f, 1.1f};
    private float m_HardcoreSpeed = 1.4f;
    private bool m_Hardcore = false;

    /// <summary>
    /// The constructor registers this instance as singleton.
    /// </summary>
    private TimeScaleManager() { singleton = this; }
}
