/*
 * Runs play of a level. Initialize collects the respawnable templates, spawns the text and help
 * controllers and triggers RespawnBall, which rebuilds the ball, camera, sound and particle
 * objects under this object for each life. Once StartPlay sets m_IsGameRunning, Update checks the
 * fallout plane, the fallout flag and the countdown, broadcasting FallOut or TimeOut; their
 * handlers stop play, and the later FallOutDone or TimeOutDone calls PlayerDie, which requests
 * GameOver or respawns. ReachedGoal stops play and sends stars, time left and bonus points to the
 * high score display. Messages travel by BroadcastMessage, so this object's own handlers receive
 * them too.
 */
using UnityEngine;

public partial class GameManager : MonoBehaviour 
{
    /// <summary>
    /// Builds the named objects spawned here, such as player, camera, textcontroller and
    /// levelhighscore.
    /// </summary>
    public VariationHolder kVariation;

    private const float   kDefaultCompletionTime = 60.0f;
    private const float   kRespawnInAirTime = 2.0f;
    private const float   kHurryUpTime = 5.0f;
    private const int     kStarsForOneLive = 10;
    bool    kPlayIntro = true;

    /// <summary>
    /// Stars picked up, reported as info.stars; unlike m_StarCount it is never reduced when stars
    /// turn into lives.
    /// </summary>
    int    m_StarsCollected = 0;
    /// <summary>
    /// Stars toward the next extra life, seeded from PlayerState in Initialize and sent to the HUD
    /// through SetStars.
    /// </summary>
    int    m_StarCount = 0;
    int    m_Lives = -1;
    int    m_BonusScore = 5;
    /// <summary>
    /// Seconds left, set by the SetFinishTime broadcast from RespawnBall and counted down in
    /// Update; it may go below zero.
    /// </summary>
    float  m_Time;
    bool   m_IsGameRunning = false;
    bool   m_FalloutColliderWasHit = false;
    /// <summary>
    /// Guards the easy-difficulty bonus in RespawnBall so it is added to LevelInfo only once per
    /// GameManager.
    /// </summary>
    bool   m_EasyTimeAdded = false;
    float  m_StatsAvgTime = 0.0f;
    float  m_StatsAvgFrames = 0.0f;

    BallController  m_CurrentBall;
    Transform       m_FalloutHeight;
    public GameObject      m_GameMenuPrefab;
    static GameManager      m_Singleton;

    /// <summary>
    /// Scene templates tagged Respawnable, kept inactive; m_Respawned holds the live clones
    /// replaced on every respawn.
    /// </summary>
    GameObject[] m_Respawnable;
    GameObject[] m_Respawned;
    Transform    m_RespawnTransform;

    public void Start()
    {
        // In the editor the level starts at once with a default PlayerState; m_Singleton is set
        // only afterwards, so singleton does not yet return this object during that Initialize.
        if (Application.isEditor)
        {
            PlayerState state = new PlayerState();
            Initialize(state);
        }
        m_Singleton = this;
    }

    public int GetLives()
    {
        return m_Lives;
    }

    public int GetStars()
    {
        return m_StarCount;
    }

    public int GetBonusScore()
    {
        return m_BonusScore;
    }

    public void FalloutColliderWasHit()
    {
        m_FalloutColliderWasHit = true;
    }
            
    public void Update()
    {
        if (m_IsGameRunning)
        {
            // Initialize leaves m_FalloutHeight null when no object is tagged FalloutHeight, so a
            // running game without one throws here each frame.
            if (m_FalloutHeight == null)
                throw new System.Exception("You need to create a transform component with tag Fallout height!");

            // The plane's normal is the marker's up axis; GetDistance is negative on the opposite
            // side, that is below the marker.
            Plane fallOutHeight = new Plane(m_FalloutHeight.TransformDirection(Vector3.up), m_FalloutHeight.position);

            // Distance from pivot to center of ball + a bit: Ball is falling out if
            // the center is under the fallout plane
            if (m_FalloutColliderWasHit || fallOutHeight.GetDistance(m_CurrentBall.transform.position) < 0.0f)
            {
                // The FallOut handler below broadcasts StopPlay, which clears m_IsGameRunning, so
                // this fires once per fall.
                BroadcastMessage("FallOut");
                StatsFile.singleton.Fallout ();
            }

            m_Time -= Time.deltaTime;
            // Allow 0.2 seconds to go before timing out. This gives
            // the score table time to roll in
            if (m_Time <= -0.2f)
            {
                // TimeOut likewise stops play, so with m_Time at -0.21 this runs a single time.
                BroadcastMessage("TimeOut");
                StatsFile.singleton.Timeout ();
            }

            m_StatsAvgFrames++;
            m_StatsAvgTime += Time.deltaTime;
            StatsFile.singleton.UpdateFramerate ();
        }
        
        
        // Each press adds another menu as a child, which KillChildren removes on the next respawn
        // unless tagged to stay.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject go = (GameObject)Instantiate (m_GameMenuPrefab);
            go.transform.parent = transform;
        }

        if (Input.GetKey (KeyCode.O) && Input.GetKey (KeyCode.T) && Input.GetKey (KeyCode.E) && Input.GetKey (KeyCode.Space) && !Input.GetKey (KeyCode.R) && !Input.GetKey (KeyCode.I))
        {
            m_Time = -1.0f;
            ReachedGoal ();
        }        
    }

    public void ReachedGoal()
    {
        // Cant reach goal multiple times if game isnt running.
        // ReachedGoal is launched multiple times if a GoalTrigger is expandable (longer than ball)
        if (!m_IsGameRunning)
            return;

        // Stopping play first clears m_IsGameRunning, which makes the repeated calls described
        // above return early.
        BroadcastMessage("StopPlay", false);
        
        BroadcastMessage("LevelComplete");
        LevelHighScoreInfo info = new LevelHighScoreInfo();
        info.stars = m_StarsCollected;
        info.timeLeft = Mathf.Max (m_Time, 0.0f);
        info.bonusPoints = m_BonusScore;
        // E.g. a 60 s level finished with 12.5 s left records 47.5 s; without LevelInfo the 60 s
        // default applies, as in RespawnBall.
        info.completionTime = (LevelInfo.singleton != null ? LevelInfo.singleton.completionTime : kDefaultCompletionTime) - info.timeLeft;
        // The table is parented before DisplayHighScore is broadcast so that the message reaches
        // it.
        GameObject lvlscore = kVariation.InstantiateGameObject ("levelhighscore");
        lvlscore.transform.transform.parent = transform;

        // The third value is the average frame rate, e.g. 1800 frames over 60 s gives 30.
        StatsFile.singleton.FinishedLevel (info.completionTime, info.stars, m_StatsAvgFrames / m_StatsAvgTime);

        BroadcastMessage("DisplayHighScore", info);
    }

    public void StopPlay(bool isFalling)
    {
        m_IsGameRunning = false;
    }

    public void StartPlay()
    {
        m_IsGameRunning = true;
        Input.NullInputAxes();
    }

    private void KillChildren()
    {
        foreach (Transform t in transform)
        {
            if (!t.CompareTag ("DontRespawn") && !t.CompareTag ("DontDeactivateBeforeLevelLoad"))
                DestroyObject (t.gameObject);
        }
    }

    public void RespawnBall()
    {
        KillChildren();

        if (m_Respawned != null)
        {
            foreach (GameObject go in m_Respawned)
            {
                if (go != null)
                    DestroyRecursive (go);
            }
        }

        // Clones copy the template's parent and pose and must be activated, because Initialize
        // deactivated the templates.
        m_Respawned = new GameObject[m_Respawnable.Length];
        for (int i = 0; i < m_Respawnable.Length; i++)
        {
            m_Respawned[i] = (GameObject)Instantiate (m_Respawnable[i]);
            m_Respawned[i].transform.parent = m_Respawnable[i].transform.parent;
            m_Respawned[i].transform.position = m_Respawnable[i].transform.position;
            m_Respawned[i].transform.rotation = m_Respawnable[i].transform.rotation;
            m_Respawned[i].SetActiveRecursively (true);
        }



        LevelTilter pTilter = GameObject.FindGameObjectWithTag("GooLevelPivot").GetComponent(typeof(LevelTilter)) as LevelTilter;
        if (pTilter == null)
            throw new System.Exception("No level tilter class found in Goo Level pivot");
        
        pTilter.DoReset();

        m_RespawnTransform = GameObject.FindGameObjectWithTag("Respawn").transform;
        GameObject playerObj = kVariation.InstantiateGameObject ("player", m_RespawnTransform.position, m_RespawnTransform.rotation);
        BallController pBall = playerObj.GetComponentInChildren(typeof(BallController)) as BallController;

        GameObject cameraObj = kVariation.InstantiateGameObject ("camera", m_RespawnTransform.position, m_RespawnTransform.rotation);
        CameraManager cameraManager = cameraObj.GetComponent(typeof(CameraManager)) as CameraManager;
        
        GameObject soundobj = kVariation.InstantiateGameObject ("soundcontroller", m_RespawnTransform.position, m_RespawnTransform.rotation);

        GameObject eventsoundobj = kVariation.InstantiateGameObject ("eventsoundcontroller", m_RespawnTransform.position, m_RespawnTransform.rotation);

        GameObject rollparticles = kVariation.InstantiateGameObject("rollsparks", m_RespawnTransform.position, m_RespawnTransform.rotation);
        
        GameObject rolldecalparticles = kVariation.InstantiateGameObject ("rollsplats", m_RespawnTransform.position, m_RespawnTransform.rotation);
					
        Animation rollanim = (Animation)kVariation.InstantiateVariationSoft("rollsparksAnim");
        
        pBall.SetCameraTC (cameraManager.transform);
        pBall.SetParticleGOs (rollparticles, rolldecalparticles, rollanim);
        cameraManager.SetBall(pBall, pTilter.transform);

        if (PlayerState.singleton.playmode == PlayMode.travel)
            pBall.SetTravelMode();
        else if (PlayerState.singleton.playmode == PlayMode.hardcore)
            TimeScaleManager.singleton.SetHardcore(true);


        m_CurrentBall = pBall;
        
        
        float completionTime = kDefaultCompletionTime;
        LevelInfo info = LevelInfo.singleton;
        Skybox skybox = cameraManager.GetComponentInChildren(typeof(Skybox)) as Skybox;
        if (info != null)
        {
            // Difficulty 0 adds 15 s to LevelInfo itself, once per level, so ReachedGoal measures
            // against the same total.
            int diff = PlayerPrefs.GetInt ("DIFFICULTY", 1);
            // For example a 60 s level becomes 75 s on the first respawn at difficulty 0; a
            // missing preference counts as 1 and adds nothing.
            if (diff == 0 && !m_EasyTimeAdded)
            {
                info.completionTime += 15.0f;
                m_EasyTimeAdded = true;
            }
            skybox.material = info.skybox;
            completionTime = info.completionTime;
        }
        else
        {
            skybox.material = null;
        }
        // Make sure GameObjects are children of us so they get deleted when we restart the level.
        // The game manager does not do a full restart of the level when the player is killed.

        Transform gameManagerTransform = transform;
        playerObj.transform.parent = gameManagerTransform;
        cameraObj.transform.parent = gameManagerTransform;
        rollparticles.transform.parent = gameManagerTransform;
        rolldecalparticles.transform.parent = gameManagerTransform;				
        // Sound objects hang under the ball and camera, so they go when those are destroyed with
        // this object's children.
        soundobj.transform.parent = pBall.transform;
        eventsoundobj.transform.parent = cameraManager.transform;

        BroadcastMessage("SetLifeCounter", m_Lives);
        // This also reaches this object's own SetFinishTime, restarting m_Time for the new life.
        BroadcastMessage("SetFinishTime", completionTime);
        BroadcastMessage("SetStars", m_StarCount);
        // Cleared last so a collider hit from the previous life does not end the new one.
        m_FalloutColliderWasHit = false;
    }

    void TimeOut() {
        BroadcastMessage("StopPlay", false);
    }

    /// <summary>
    /// Outside the editor, dying with 0 lives requests GameOver; otherwise a built player outside
    /// practice mode loses a life, e.g. 2 becomes 1, before the respawn. In the editor lives never
    /// drop and this never ends the game.
    /// </summary>
    private void PlayerDie() {

        if (m_Lives == 0 && !Application.isEditor) { 
            SequenceController.singleton.AttemptSequence("GameOver", gameObject);
        } else 
        {
            if (Application.isPlayer && PlayerState.singleton.playmode != PlayMode.practice)
                --m_Lives;

            BroadcastMessage("SetLifeCounter", m_Lives);
            BroadcastMessage("RespawnBall");
        }
    }

    // This is called from the 'RespawnText' display
    void TimeOutDone()
    {
        PlayerDie ();
    }

    void FallOutDone()
    {
        PlayerDie ();
    }

    void FallOut()
    {
        BroadcastMessage("StopPlay", true);
    }

    void SetFinishTime(float finishTime)
    {
        m_Time = finishTime;
    }

    // This is called from the star
    public void PickedupStar()
    {
        // E.g. 9 stars plus one gives 10: one extra life and the count returns to 0; a PlayerState
        // start of 25 gives 26, two lives and 6 left.
        ++m_StarCount;
        ++m_StarsCollected;
        int extraLives = m_StarCount / kStarsForOneLive;
        if (extraLives > 0)
        {
            m_Lives += extraLives;
            m_StarCount -= extraLives * kStarsForOneLive;
            BroadcastMessage("SetLifeCounter", m_Lives);
            BroadcastMessage("ExtraLife", extraLives);
            StatsFile.singleton.BonusLife ();
        }

        BroadcastMessage("SetStars", m_StarCount);
        BroadcastMessage("AddStar", 1);
        StatsFile.singleton.AddStar ();
    } 

    public void AddBonusScore(int bonus)
    {
        m_BonusScore += bonus;
    }
    
    /// <summary>
    /// Must precede the first respawn: it finds and deactivates the templates that RespawnBall
    /// clones.
    /// </summary>
    public void Initialize(PlayerState settings)
    {
        m_Respawnable = GameObject.FindGameObjectsWithTag ("Respawnable");
        foreach (GameObject go in m_Respawnable)
            go.SetActiveRecursively (false);

        m_BonusScore = 0;

        m_Lives = settings.lives;
        m_StarCount = settings.stars;

        GameObject falloutHeight = GameObject.FindGameObjectWithTag("FalloutHeight");
        if (falloutHeight != null)
        {
            m_FalloutHeight = falloutHeight.transform;
        }
        else
        {
            m_FalloutHeight = null;
        }
        
        // Both controllers are parented before the broadcasts below so those messages reach them.
        GameObject textControllerObj = kVariation.InstantiateGameObject ("textcontroller");
        textControllerObj.transform.parent = transform;

        GameObject helpControllerObj = kVariation.InstantiateGameObject ("helpsystem");
        helpControllerObj.transform.parent = transform;

        BroadcastMessage("RespawnBall");

        if (kPlayIntro)
        {
            if (Application.isPlayer)
                BroadcastMessage("LevelStart", MapInfo.GetTitle());
            else 
                BroadcastMessage("LevelStart", "Title Here!");
        }

        StatsFile.singleton.StartLevel ();
    }

    public static GameManager singleton 
    { 
        get 
        {
            return m_Singleton;
        } 
    }



}
