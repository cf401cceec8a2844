/*
 * Runs a timed attract loop. Whenever the countdown reaches zero it moves to the next step,
 * switching between title screen and level through SequenceController and showing one caption
 * object for a set number of seconds. DisableAll hides every caption before Begin shows the next,
 * so at most one is visible, and the last step resets the counter so the cycle starts again.
 */
using UnityEngine;

public class DemoLoopText : MonoBehaviour 
{
    public GameObject m_Copyright;
    public GameObject m_Copyright2;
    public GameObject m_Unity;
    public GameObject m_Credits;
    public GameObject m_Credits2;
    public GameObject m_Credits3;
    public GameObject m_PlayGame;
    public GameObject m_HighScore;
    /// <summary>
    /// Starts one below the first step so the first increment in Update selects step 0.
    /// </summary>
    int   m_Mode = -1;
    /// <summary>
    /// Zero lets the first Update reach the deadline and start step 0 at once.
    /// </summary>
    float m_Time = 0.0f;

    const float kPureLevelTime = 5.0f;

    void Start()
    {
        DisableAll();
    }
    void DisableAll()
    {
        m_Copyright.active = false;
        m_Copyright2.active = false;
        m_Unity.active = false;
        m_Credits.active = false;
        m_Credits2.active = false;
        m_Credits3.active = false;
        m_PlayGame.active = false;
        m_HighScore.active = false;
    }

    void Begin(GameObject go, float time)
    {
        DisableAll();

        // Adds rather than assigns so overshoot carries over: a step that ended at -0.03 s
        // followed by a 4 s step leaves 3.97 s.
        m_Time += time;
        if (go != null)
            go.active = true;
    }

    void SwitchLevel()
    {
        SequenceController.ShowLevel();
    }

    void SwitchTitle()
    {
        SequenceController.ShowTitleScreen();
    }

    void Update()
    {
        m_Time -= Time.deltaTime;
        if (m_Time <= 0.0f)
        {
            // Steps 0 to 12 form one cycle; step 12 sets m_Mode back to -1 so the next increment
            // returns to step 0.
            ++m_Mode;
            switch (m_Mode)
            {
                // Title Copyright
                case 0: SwitchTitle (); Begin(m_Copyright, 4); break;
                // Level 1
                case 1: SwitchLevel (); Begin(m_Copyright2, 4); break;
                // Lets the level from step 1 run uncaptioned for kPureLevelTime seconds.
                case 2: Begin(null, kPureLevelTime); break;

                // Highscore
                case 3: Begin(m_HighScore, 11); break;
                // Title Unity
                case 4: SwitchTitle (); Begin(m_Unity, 4); break;

                // Level 2
                case 5: SwitchLevel (); Begin(null, kPureLevelTime); break;

                // Credits
                case 6: Begin (m_Credits, 11); break;

                // Title Play
                case 7: SwitchTitle(); Begin(m_PlayGame, 4); break;
                //Level 3
                case 8: SwitchLevel (); Begin(null, kPureLevelTime); break;
                //Credits
                case 9: Begin (m_Credits2, 11); break;
                // Title Unity
                case 10: SwitchTitle(); Begin(m_Unity, 4); break;
                // Level 4
                case 11: SwitchLevel (); Begin(null, kPureLevelTime); break;
                //Credits
                case 12: Begin (m_Credits3, 18); m_Mode = -1; break;
            }       
        }
    }
}
