/*
 * Holds the static level table: an ordered array of Level entries grouped into at most eleven
 * chapters. SetupLevels builds the table on first use through AddChapter and AddLevel calls, which
 * advance shared cursors. Each level has a running position (number) and a separate index value.
 * Lookups go from index to entry by linear search in LevelWithIndex. Titles, worlds, the next
 * level in order and unlock state are derived from that search and from PlayerState.
 */
using System;
using UnityEngine;

internal class MapInfo
{
    /// <summary>
    /// Null until a lazy getter calls SetupLevels.
    /// </summary>
    static Level[] m_Levels = null;
    static Level.World m_CurrWorld;
    /// <summary>
    /// The chapter cursor starts at -1, so the first AddChapter makes chapter 0.
    /// </summary>
    static int m_CurrChapter = -1;
    /// <summary>
    /// Holds the index value of each chapter's first level. It is -1 while a chapter has no level
    /// yet, and entries for chapters never added stay 0.
    /// </summary>
    static int[] m_ChapterStart = new int[11];
    static string[] m_ChapterTitles = new string[11];
    /// <summary>
    /// The next free slot in m_Levels; this value also becomes each added level's number.
    /// </summary>
    static int m_CurrLevel = 0;
    static int m_FinalLevel;
    static int m_FinalChapter;
    
    /// <summary>
    /// The value RandomLevel returned last, kept so the same value is not returned twice in a row.
    /// </summary>
    static int lastPick = -1;
    
    /// <summary>
    /// Starts a new chapter. Later AddLevel calls take this chapter and world until the next
    /// AddChapter.
    /// </summary>
    static void AddChapter(string title, Level.World world)
    {
        m_CurrChapter++;
        m_CurrWorld = world;
        m_ChapterStart[m_CurrChapter] = -1;
        m_ChapterTitles[m_CurrChapter] = title;
    }

    /// <summary>
    /// Fills the m_CurrLevel slot. For example, right after AddChapter("Area 51"), AddLevel("Into
    /// the bowl", 9) sets m_ChapterStart[1] to 9 and creates level number 3, because the
    /// introduction used slots 0 to 2.
    /// </summary>
    static void AddLevel(string title, int index)
    {
        if( m_CurrLevel < 0 || m_CurrLevel >= m_Levels.Length)
        {
            throw new System.Exception( "Attempt to insert level " + m_CurrLevel + " when max level is " + (m_Levels.Length-1) );
        }
        if( m_CurrChapter < 0 || m_CurrChapter > m_ChapterStart.Length)
        {
            throw new System.Exception( "Attempt to insert level " + m_CurrLevel + " into chapter " + m_CurrChapter + " outside [0,10] range" );
        }
        
        // Only the first level added to a chapter records the chapter's start.
        if(m_ChapterStart[m_CurrChapter] == -1)
        {
            m_ChapterStart[m_CurrChapter] = index;
        }

        m_Levels[m_CurrLevel] = new Level();
        m_Levels[m_CurrLevel].chapter = m_CurrChapter;
        m_Levels[m_CurrLevel].world = m_CurrWorld;
        m_Levels[m_CurrLevel].title = title;
        m_Levels[m_CurrLevel].linePtr = -1;
        m_Levels[m_CurrLevel].number = m_CurrLevel;
        m_Levels[m_CurrLevel].index = index;

        m_CurrLevel++;
    }

    
    /// <summary>
    /// Must run after the last AddLevel. It records the final slot and chapter that IsFinalLevel
    /// and LastUnlockedChapter read.
    /// </summary>
    static void ThatWasTheFinalLevel()
    {
        m_FinalLevel = m_CurrLevel - 1;
        m_FinalChapter = m_CurrChapter;
    }
    
    static void SetupLevels()
    {
        // The full list fills 61 of these slots (numbers 0 to 60) in 11 chapters, and the short
        // list fills 6 in 3. The remaining slots stay null, so lookups skip nulls.
        m_Levels = new Level[70];
    
        // Application.isPanther chooses between the full chapter list and the short one.
        if( Application.isPanther )
        {
            AddChapter("Introduction", Level.World.newmexico);
            AddLevel("Welcome", 0);
            AddLevel("Ramps", 2);
            AddLevel("Area 51", 3);
        
            AddChapter("Area 51", Level.World.newmexico);
            AddLevel("Into the bowl", 9);
            AddLevel("Hi aliens", 6);
            AddLevel("Play Catch", 8);
            AddLevel("Easy does it", 4);
            AddLevel("King of the hill", 7);
        
            AddChapter("UFO Crash Site", Level.World.newmexico);
            AddLevel("Go into the light", 15);
            AddLevel("Down the slide", 14);
            AddLevel("Aliens?", 5);
            AddLevel("Wall-Climber", 10);
            AddLevel("Up & away", 16);
        
            AddChapter("Montezuma", Level.World.ancient);
            AddLevel("Quagmire", 17);
            AddLevel("Gardener's Dream", 21);
            AddLevel("Funky curves", 18);
            AddLevel("Twisted stairs", 19);
            AddLevel("Islands", 20);
            AddLevel("Perfumed Swamp", 22);
            AddLevel("Monte's Playground", 23);
        
            AddChapter("Space", Level.World.montezuma);
            AddLevel("Lost in Space", 24);
            AddLevel("Vacuum Delivery", 25);
            AddLevel("Deep Space", 26);
            AddLevel("Trip'n'skip", 27);
            AddLevel("Gamma Rays", 28);
        
            AddChapter("Scream Park", Level.World.screampark);
            AddLevel("Wheel 'o Fortune", 30);
            AddLevel("Freestyle", 31);
            AddLevel("Barmy Balloons", 32);
            AddLevel("Circling Cherubs", 33);
            AddLevel("Devil Slides", 34);
            AddLevel("Clover Spin", 35);
        
            AddChapter("Underwater", Level.World.underwater);
            AddLevel("Under The Sea", 42);
            AddLevel("Tilter", 48);
            AddLevel("The Palace", 44);
            AddLevel("Down below", 45);
            AddLevel("Spinner", 47);
            AddLevel("Going Deeper", 43);
            AddLevel("Triple bowls 'o fun", 46);
        
            AddChapter("Aztec Spacerace", Level.World.montezuma);
            AddLevel("Warp", 29);
            AddLevel("Dimension 6", 50);
            AddLevel("Faster, Faster", 52);
            AddLevel("Rattataz", 51);
            AddLevel("Intrusion", 53);
        
            AddChapter("Cruel World", Level.World.themonster);
            AddLevel("Nightmare", 54);
            AddLevel("Serpent's Tail", 55);
            AddLevel("Propellor screams", 56);
            AddLevel("Balancing Act", 57);
            AddLevel("Slippery stairs", 63);
            AddLevel("Serpentine Twist", 59);
        
            AddChapter("Dementia", Level.World.screampark);
            AddLevel("Twister", 36);
            AddLevel("Dentist's Dream", 37);
            AddLevel("Round & Round", 38);
            AddLevel("Barrel Roll", 39);
            AddLevel("Narrow Escape", 40);
            AddLevel("Roundabout", 41);
        
            AddChapter("Evil Finale", Level.World.themonster);
            AddLevel("Crushing Cubes", 58);
            AddLevel("Bit Of Blood", 60);
            AddLevel("Screaming Spin", 61);
            AddLevel("Mount Goom", 62);
            AddLevel("Eternal Spin", 65);
            AddLevel("Monster's Maze", 64);
        }
        else
        {
            AddChapter("Introduction", Level.World.newmexico);
            AddLevel("Welcome", 0);
            AddLevel("Ramps", 2);
            AddLevel("Area 51", 3);
        
            AddChapter("Area 51", Level.World.newmexico);
            AddLevel("Into the bowl", 9);
            AddLevel("King of the hill", 7);


            AddChapter("Montezuma", Level.World.ancient);
            AddLevel("Quagmire", 17);
        }

        ThatWasTheFinalLevel();
    }

    static public Level.World GetWorld()
    {
        PlayerState state = PlayerState.singleton;
        return GetWorld( state.currentLevel );
    }
    
    /// <summary>
    /// In the editor this returns the open level's world whatever the index. Otherwise it throws
    /// NullReferenceException if no level has this index.
    /// </summary>
    static public Level.World GetWorld( int index )
    {
        if(Application.isEditor)
        {
            return LevelInfo.singleton.world;
        }
        return LevelWithIndex(index).world;
    }
    
    /// <summary>
    /// Works like GetWorld, but takes the index from the loaded scene and returns underwater when
    /// nothing matches, instead of throwing.
    /// </summary>
    static public Level.World GetWorldForGlowHack()
    {
        if(Application.isEditor)
        {
            return LevelInfo.singleton.world;
        }
        int index = Application.loadedLevel - 3; // mystical manual voodoo hack, lets never speak of this again.
        Level l = LevelWithIndex(index);

        if(l != null) return l.world;
        
        return Level.World.underwater;
    }

    static public string GetTitle()
    {
        PlayerState state = PlayerState.singleton;
        if( state != null )
            return GetTitle( state.currentLevel );
        else
            return "Unknown Level";
    }
    
    /// <summary>
    /// Finds the entry by its number, which gives the same title as LevelWithIndex(index).title. It
    /// throws when no level has the index.
    /// </summary>
    static public string GetTitle( int index )
    {
        return MapInfo.levels[LevelWithIndex( index ).number].title;
    }
    
    /// <summary>
    /// Returns the index value of the chapter's first level; the chapter must be in 0 to 10.
    /// </summary>
    static public int GetFirstLevel( int chapter )
    {
        if( m_Levels == null )
            SetupLevels();
        return m_ChapterStart[chapter];
    }
    
    /// <summary>
    /// Compares against the slot that ThatWasTheFinalLevel recorded, so with the full list this is
    /// true only for index 64.
    /// </summary>
    static public bool IsFinalLevel( int index )
    {
        return index == MapInfo.levels[m_FinalLevel].index;
    }

    /// <summary>
    /// Scans all eleven m_ChapterStart entries without building the table first. Entries for
    /// chapters never added are 0, which is also chapter 0's start in both lists.
    /// </summary>
    static public bool IsFirstLevelInChapter(int index)
    {
        for(int i = 0; i < 11; i++)
        {
            if(m_ChapterStart[i] == index)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Returns the highest chapter from 1 to m_FinalChapter whose first level has been played; the
    /// chapters in between need not be played. For example, played starts of chapters 1 and 3 give
    /// 3. Chapter 0 counts as unlocked, and in the editor the result is m_FinalChapter.
    /// </summary>
    static public int LastUnlockedChapter()
    {
        int result = 0;
        for( int i = 1; i <= m_FinalChapter; i++ )
            if(Application.isEditor || PlayerState.singleton.IsLevelPlayed( m_ChapterStart[i] ))
                result = i;
        return result;
    }
    
    /// <summary>
    /// True if any played level belongs to the world; in the editor, any level of that world
    /// counts.
    /// </summary>
    static public bool HasAnyLevelFrom( Level.World world )
    {
        foreach(var l in MapInfo.levels)
        {
            if(l != null)
            {
                if(Application.isEditor || PlayerState.singleton.IsLevelPlayed( l.index ))
                {
                    if(l.world == world)
                        return true;
                }
            }
        }
        return false;
    }
    
    static public int NextLevel()
    {
        PlayerState state = PlayerState.singleton;
        if( state != null )
            return NextLevel( state.currentLevel );
        else
            return -1;
    }
    
    /// <summary>
    /// Returns the scene index of the next level in running order, or -1 after the last one.
    /// </summary>
    static public int NextLevel( int index )
    {
        // Steps to the next running number. With the full list, index 9 (number 3) leads to number
        // 4, which is index 6. An unknown index or an empty next slot gives -1.
        Level thishere = MapInfo.LevelWithIndex( index );
        if( thishere == null || thishere.number + 1 >= MapInfo.levels.Length || MapInfo.levels[thishere.number + 1] == null )
            return -1;
        return MapInfo.levels[thishere.number + 1].index;
    }

    /// <summary>
    /// A linear search that skips empty slots. It reads m_Levels directly, so the table must
    /// already be built by a lazy getter.
    /// </summary>
    static public Level LevelWithIndex( int index )
    {
        foreach (var l in MapInfo.m_Levels)
        {
            if (l == null)
            {
                continue;
            }
            if (l.index == index)
                return l;
        }
        return null;
    }
    
    /// <summary>
    /// Draws uniformly from the ten listed values; the upper bound is exclusive. It draws again
    /// while the result equals the previous pick.
    /// </summary>
    static public int RandomLevel()
    {
        if( m_Levels == null )
            SetupLevels();
        int[] choices = new int[]{ 59, 25, 23, 9, 30, 32, 38, 48, 61, 34 };
        int result;
        do {
            result = choices[UnityEngine.Random.RandomRange( 0, choices.Length )];
        } while( result == lastPick && choices.Length > 1 );
        lastPick = result;
        return result;
    }
    
    static public string GetChapterTitle()
    {
        PlayerState state = PlayerState.singleton;
        if( state != null )
            return GetChapterTitle( state.currentChapter );
        else
            return "Unknown Chapter";
    }
    
    /// <summary>
    /// Chapters that were never added return null.
    /// </summary>
    static public string GetChapterTitle( int chapter )
    {
        if( m_Levels == null )
            SetupLevels();
        return m_ChapterTitles[chapter];
    }
    
    /// <summary>
    /// Builds the table on first access, so callers using this property never see null.
    /// </summary>
    static public Level[] levels
    {
        get
        {
            if( m_Levels == null )
                SetupLevels();
            return m_Levels;
        }
    }
}
