/*
 * Holds the player's run values and wraps PlayerPrefs for data kept between sessions. Lap records
 * are keyed by currentLevel. Play points and played-level flags are written only in adventure
 * mode. The unlock checks read MapInfo.LastUnlockedChapter, which in turn reads IsLevelPlayed.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    public int stars = 0;
    public int score = 0;
    public int lives = 5;
    const int kRestartLives = 5;
    public string playerName = "";
    public PlayMode playmode;
    const int kMinimumPracticePlayPoints = 10;
    
    public int currentLevel;
    public int currentChapter;
    
    public static PlayerState singleton;
    
    
    /// <summary>
    /// Every constructed instance replaces singleton, so the last one made wins.
    /// </summary>
    public PlayerState()
    {
        singleton = this;
    }
    
    /// <summary>
    /// Resets only the run values; currentLevel, playmode and the stored prefs are left untouched.
    /// </summary>
    public void ResetPlayerState()
    {
        lives = kRestartLives;
        stars = 0;
        score = 0;
        playerName = "";
    }
    
    public void AddLapRecord( float record, string name )
    {
        PlayerPrefs.SetFloat("LapRecords " + currentLevel, record);
        PlayerPrefs.SetString("LapRecords Name " + currentLevel, name);
    }

    /// <summary>
    /// 10000 stands for no record, and DoesLapRecordExist treats anything under 9990 as a real
    /// time.
    /// </summary>
    public float GetLapRecord()
    {
        return PlayerPrefs.GetFloat( "LapRecords " + currentLevel, 10000f );
    }
    
    public bool DoesLapRecordExist()
    {
        return PlayerPrefs.GetFloat( "LapRecords " + currentLevel, 10000f) < 9990f;
    }

    public string GetLapRecordName()
    {
        return PlayerPrefs.GetString( "LapRecords Name " + currentLevel );
    }

    public int playPoints
    {
        get { return PlayerPrefs.GetInt( "PlayPoints" ); }
        // Writes are dropped outside adventure mode, and the getter returns 0 when nothing is
        // stored.
        set { if(playmode == PlayMode.adventure) PlayerPrefs.SetInt("PlayPoints", value); }
    }
    
    public void AddPlayedLevel( int level )
    {
        if(playmode == PlayMode.adventure)
            PlayerPrefs.SetInt( "PlayedLevels " + level, 1 );
    }

    public bool IsLevelPlayed(int level)
    {
        return PlayerPrefs.GetInt( "PlayedLevels " + level, 0 ) != 0;
    }

    public Level.World GetCurrentWorld()
    {
        if(Application.isEditor)
            return LevelInfo.singleton.world;

        return MapInfo.GetWorld();
    }

    /// <summary>
    /// True once the first level of chapter 1 or any later chapter has been played.
    /// </summary>
    public bool HasPracticeMode()
    {
        return (MapInfo.LastUnlockedChapter() >= 1);
    }
    
    public bool HasTravelMode()
    {
        return (MapInfo.LastUnlockedChapter() >= 5) && Application.isPanther;
    }
    
    /// <summary>
    /// Compares the chapter with kMinimumPracticePlayPoints, which is 10. It therefore needs
    /// chapter 10 unlocked, the last chapter in the full list, and a Panther build.
    /// </summary>
    public bool HasHardcore()
    {
        return (MapInfo.LastUnlockedChapter() >= kMinimumPracticePlayPoints) && Application.isPanther;
    }
}
