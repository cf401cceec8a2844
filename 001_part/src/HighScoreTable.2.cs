using UnityEngine;

public partial class HighScoreTable
{
    /// <summary>
    /// One name per line, in table order.
    /// </summary>
    string CalculateNameText()
    {
        string text = "";
        for (int i=0;i<m_Entries.Count;i++)
        {
            if (i > 0)
                text += "\n";
            text += ((Entry)m_Entries[i]).name;
        }
        return text;
    }
    
    /// <summary>
    /// One score per line, in the same order as the names.
    /// </summary>
    string CalculateScoreText()
    {
        string text = "";
        for (int i=0;i<m_Entries.Count;i++)
        {
            if (i > 0)
                text += "\n";
            text += ((Entry)m_Entries[i]).score;
        }
        return text;
    }
}
