/*
 * Runs the end-of-game screen as a coroutine. It can fly in a game-over or game-completed banner
 * and wait for a key, then insert a nonzero score into the sibling HighScoreTable. The player
 * types a name that is written into the table every frame, and after a final key press control
 * passes to one of three named sequences. The Display and EnterHighScore setters must run before
 * CoroutineUpdate reads their flags and score.
 */
using UnityEngine;
using System.Collections;

public class GameEndedHighScore : MonoBehaviour
{
    /// <summary>
    /// Table row of the inserted score. It stays -1 when no score was inserted, which skips name
    /// entry.
    /// </summary>
    private int m_CurrentIndex = -1;
    private string m_CurrentTyping = "";
    private int m_Score = 0;
    const int kMaxLength = 15;

    public GameObject m_GameOverGroup;
    public GameObject m_GameCompletedGroup;

    public GameObject m_GoToPracticeMode;

    private bool m_ShowGameOver = false;
    private bool m_ShowGameCompleted = false;
    private bool m_ShowDemoCompleted = false;


    void Reset()
    {
        enabled = false;
    }

    public void EnterHighScore(int score)
    {
        m_Score = score;
    }

    public void DisplayGameOver()
    {
        m_ShowGameOver = true;
    }

    public void DisplayDemoEnded()
    {
        m_ShowDemoCompleted = true;
    }

    public void DisplayGameCompleted()
    {
        m_ShowGameCompleted = true;
    }

    IEnumerator CoroutineUpdate()
    {
        var table = (HighScoreTable)GetComponent(typeof(HighScoreTable));

        if (m_ShowGameOver)
        {
            // Waits one frame per loop until any key is pressed, then gives the fly-out 0.7
            // seconds before moving on.
            m_GameOverGroup.animation.Play("flyin gameover");
            while (!Input.anyKeyDown) yield return 0;
            m_GameOverGroup.animation.Play("flyout gameover");
            yield return new WaitForSeconds(0.7f);
        }
        else if (m_ShowGameCompleted)
        {
            m_GameCompletedGroup.animation.Play("flyin gameover");
            while (!Input.anyKeyDown) yield return 0;
            m_GameCompletedGroup.animation.Play("flyout gameover");
            yield return new WaitForSeconds(0.7f);
        }

        if (m_Score != 0)
        {
            HighScoreTable.Entry entry = new HighScoreTable.Entry();
            entry.score = m_Score;
            entry.name = "";

            // The returned index is kept for later ChangeName calls, and a result of -1 is treated
            // as no row.
            m_CurrentIndex = table.InsertEntry(entry);
        }

        animation.Play("flyin");

        if (m_CurrentIndex != -1)
        {
            // Runs once per frame until Enter ends input, then stores the final name without the
            // blinking dot.
            while (HighscoreInputUpdate())
                yield return 0;

            table.ChangeName(m_CurrentIndex, m_CurrentTyping);
        }

        while (Input.inputString.Length == 0)
            yield return 0;

        animation.Play("flyout");
		
		yield return new WaitForSeconds(0.1f);

        bool practiceCurrentLevel = false;
        if (m_ShowGameOver && PlayerState.singleton.HasPracticeMode() && PlayerState.singleton.playmode == PlayMode.adventure)
        {
            m_GoToPracticeMode.animation.Play("flyin gameover");

            while (true)
            {
                // Space is tested before anyKeyDown because a space press also counts as any key.
                // Any other key leaves practiceCurrentLevel false.
                if (Input.GetKeyDown("space"))
                {
                    practiceCurrentLevel = true;
                    break;
                }

                if (Input.anyKeyDown)
                    break;
             
                yield return 0;
            }
        }

        // Demo completion takes priority over the practice choice, and the main menu sequence is
        // the fallback.
        if (m_ShowDemoCompleted)
            SequenceController.singleton.AttemptSequence("DemoCompletedDisplayDemoLevels", transform.root.gameObject);
        else if (practiceCurrentLevel)
            SequenceController.singleton.AttemptSequence("GameOverToPracticeMode", transform.root.gameObject);
        else
            SequenceController.singleton.AttemptSequence("BackToMainMenu", transform.root.gameObject);
    }

    bool HighscoreInputUpdate()
    {
        if (!ModifyStringWithInput(ref m_CurrentTyping, kMaxLength))
            return false;

        string current = Blink(m_CurrentTyping);

        var table = (HighScoreTable)GetComponent(typeof(HighScoreTable));
        table.ChangeName(m_CurrentIndex, current);

        return true;
    }

    public static bool ModifyStringWithInput(ref string current, int maxLength)
    {
        string input = Input.inputString;

        foreach (char c in input)
        {
            // Characters are handled in typing order, so a backspace in the same frame's input
            // removes the character typed just before it.
            const char kBackspace = '\x7F';

            if (c == kBackspace)
            {
                if (current.Length != 0)
                    current = current.Substring(0, current.Length - 1);
            }
            else if (c == '\n') // enter/return
            {
                return false;
            }
            else
            {
                current += c;
                current = current.ToUpper(); // Convert immediately
            }
        }

        // Cuts the result to kMaxLength, so a 17-character string keeps its first 15 characters.
        if (current.Length > kMaxLength)
            current = current.Substring(0, kMaxLength);

        return true;
    }

    public static string Blink(string current)
    {
        // Switches every half second. At Time.time 1.2 the count is 2 and the dot is shown; at 1.7
        // it is 3 and the dot is not.
        int blink = (int)(Time.time * 2);
        if (blink % 2 == 0)
            return current + '.';

        return current;
    }
}
