/*
 * Keeps a ten-place high score list in PlayerPrefs, ordered from highest score down, and shows
 * names and scores in two text meshes. Awake loads the stored slots, drops zero scores and pads
 * with Empty entries; InsertEntry and ChangeName edit the list, redraw it and save all ten slots.
 */
using UnityEngine;
using System.Collections;

public partial class HighScoreTable : MonoBehaviour 
{
    private const int   kEntryCount = 10;

    public TextMesh     m_ScoreMesh;
    public TextMesh     m_NameMesh;
    
    ArrayList     m_Entries = new ArrayList();

    public class Entry
    {
        public int score;
        public string name;
    }

    public class CompareEntry : IComparer 
    {
        int IComparer.Compare( object x, object y ) 
        {
            Entry entryX = (Entry)x;
            Entry entryY = (Entry)y;
			// Higher scores sort first; ties return 0, and ArrayList.Sort does not promise to keep
			// their order.
			if (entryX.score < entryY.score) return 1;
			if (entryX.score > entryY.score) return -1;
			return 0;
        }

    }
        
    void Awake()
    {
        LoadEntries ();
        RenderHighscoreTableToText ();
    }

    void LoadEntries()
    {
        for (int i=0;i<kEntryCount;i++)
        {
            Entry e = new Entry();
            e.name = PlayerPrefs.GetString ("HighScore Name " + i);
            e.score = PlayerPrefs.GetInt ("HighScore Score " + i);
            
            // A stored score of 0 counts as an unused slot and is replaced by an Empty entry
            // below.
            if (e.score != 0)
                m_Entries.Add (e);
        }
        while (m_Entries.Count < kEntryCount)
        {
            Entry e = new Entry();
            e.name = "Empty";
            e.score = 0;
            m_Entries.Add (e);
        }

        // First sort partially since it will remove unneeded entries
        // Second sort needed because removing and adding entries makes it stop sorting
        m_Entries.Sort (new CompareEntry ());
        if (m_Entries.Count > kEntryCount)
            m_Entries.RemoveRange (kEntryCount, m_Entries.Count - kEntryCount);
        
        RenderHighscoreTableToText ();
    }
    
    void SaveEntries()
    {
        for (int i=0;i<kEntryCount;i++)
        {
            Entry e;
            if (i < m_Entries.Count)
                e = (Entry)m_Entries[i];
            else
                e = new Entry();
            
            PlayerPrefs.SetString ("HighScore Name " + i, e.name);
            PlayerPrefs.SetInt ("HighScore Score " + i, e.score);
        }
    }
    
    void RenderHighscoreTableToText()
    {
        m_NameMesh.text = CalculateNameText ();
        m_ScoreMesh.text = CalculateScoreText();
    }
    
    public int InsertEntry(Entry entry)
    {
        m_Entries.Add (entry);
        // First sort partially since it will remove unneeded entries
        // Second sort needed because removing and adding entries makes it stop sorting
        m_Entries.Sort (new CompareEntry ());
        // Drops whatever falls below tenth place; e.g. a 50 inserted into a full table whose
        // lowest score is 100 is removed here, so IndexOf returns -1.
        if (m_Entries.Count > kEntryCount)
            m_Entries.RemoveRange (kEntryCount, m_Entries.Count - kEntryCount);
        
        RenderHighscoreTableToText ();
        SaveEntries ();

        // Otherwise the result is the 0-based rank, for use with ChangeName.
        return m_Entries.IndexOf (entry);
    }
    
    public void ChangeName(int i, string name)
    {
        // i is a 0-based rank that must lie within the list, so a -1 from InsertEntry cannot be
        // passed here.
        Entry e = (Entry)m_Entries[i];
        e.name = name;
        RenderHighscoreTableToText ();
        SaveEntries ();
    }
}
