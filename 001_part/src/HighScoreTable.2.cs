using UnityEngine;

public partial class HighScoreTable
{
    /// <summary>
    /// One name per line, in table order.
    /// </summary>
    string CalculateNameText()
    {
        return JoinEntries(e => e.name);
    }
    
    /// <summary>
    /// One score per line, in the same order as the names.
    /// </summary>
    string CalculateScoreText()
    {
        return JoinEntries(e => e.score.ToString());
    }
    
    string JoinEntries(System.Func<Entry, string> field)
    {
        string[] lines = new string[m_Entries.Count];
        for (int i=0;i<m_Entries.Count;i++)
            lines[i] = field((Entry)m_Entries[i]);
        return string.Join("\n", lines);
    }
}
