/*
 * Shows the end-of-level score tally and handles new lap records. DisplayHighScore stores the
 * level result and flags a record; CoroutineUpdate reads that stored result, so DisplayHighScore
 * must run first. The coroutine awards play points, asks for a name if needed, saves the record,
 * and reveals the gem, time, bonus and total lines one by one. When it finishes, it tells
 * SequenceController that the level is over.
 */
using UnityEngine;
using System.Collections;

public class LevelHighScore : MonoBehaviour
{
	private const int kPointsPerDiamond = 20;
	private const float kPointsPerSecond = 1.0f;
	private const int kMaxLapRecordName = 15;
	
	private float m_OldLapRecord;
	private bool m_NewLapRecord = false;
	private LevelHighScoreInfo m_Info;

	public const float kDefaultLapRecord = 10000.0f;
	private const float kFadeSpeed = 1.0f;
	private const float kLapRecordMinimumWait = 0.5f;
	private const float kMinimumWait = 0.1f;
	private const float kMaximumWait = 0.8f;

	public AudioClip m_LapRecordClip;
	public TextMesh m_LapRecordText;
	public TextMesh m_EnterName;

	void DisplayHighScore(LevelHighScoreInfo info)
	{
		m_Info = info;
		float lapRecord = PlayerState.singleton.GetLapRecord();

		textMesh.text = "";

		// Uses a strict less-than, so equalling the record doesn't count, and hardcore mode never
		// sets a record.
		if (m_Info.completionTime < lapRecord && PlayerState.singleton.playmode != PlayMode.hardcore)
		{
			m_NewLapRecord = true;
		}
	}
	
	public static string LapRecordsString(string name, float time)
	{
		return string.Format("Lap Record {0} - {1}", HUDCountDown.FormatTimeDeciseconds(time), name);
	}
	
	IEnumerator CoroutineUpdate()
	{
		// Awards one play point for finishing plus one per star; a new record adds 5 more below.
		++PlayerState.singleton.playPoints;
		PlayerState.singleton.playPoints += m_Info.stars;
		
		float time = 0;
		string text = "";
		
		if (m_NewLapRecord)
		{
			if (m_LapRecordClip != null)
			{
				audio.PlayOneShot(m_LapRecordClip);
			}
			
			// A name is requested when none is saved or when not in adventure mode; otherwise the
			// saved name is shown.
			bool needsPlayerName = (PlayerState.singleton.playerName == "" || PlayerState.singleton.playmode != PlayMode.adventure);
			
			if (needsPlayerName)
			{
				m_EnterName.text = "New Lap Record!\nEnter your name";
				string name = "";
				// Loops one frame per pass while ModifyStringWithInput returns true, redrawing the
				// record line with the blinking name.
				while (GameEndedHighScore.ModifyStringWithInput(ref name, kMaxLapRecordName))
				{
					m_LapRecordText.text = LevelHighScore.LapRecordsString(GameEndedHighScore.Blink(name), m_Info.completionTime);
					yield return 0;
				}
				PlayerState.singleton.playerName = name;
			}
			else
			{
				m_EnterName.text = "New Lap Record!";
				m_LapRecordText.text = LevelHighScore.LapRecordsString(GameEndedHighScore.Blink(PlayerState.singleton.playerName), m_Info.completionTime);
				
				time = 0.0f;
				// Waits up to 1.5 s; a key press ends the wait early only after 0.6 s.
				while (time < 1.5f && !(Input.anyKey && time > 0.6f))
				{
					time += Time.deltaTime;
					yield return 0;
				}
			}
			
			PlayerState.singleton.AddLapRecord(m_Info.completionTime, PlayerState.singleton.playerName);
			PlayerState.singleton.playPoints += 5;
			
			yield return new WaitForSeconds(0.5f);
		}

		m_LapRecordText.animation.Play();
		m_EnterName.text = "";

		int stars = m_Info.stars;
		float timeLeft = m_Info.timeLeft;
		int bonusPoints = m_Info.bonusPoints;
		
		// For example, 3 gems, 12.3 s left and 50 bonus give 60 + 13 + 50 = 123, which is then
		// added to the running score.
		int totalScore = stars * kPointsPerDiamond + (int)Mathf.Ceil(timeLeft * kPointsPerSecond) + bonusPoints;
		totalScore += PlayerState.singleton.score;
		PlayerState.singleton.score = totalScore;

		text += string.Format("Gems         \t{0}\t x {1}\t = {2}\n", stars, kPointsPerDiamond, stars * kPointsPerDiamond);
		textMesh.text = text;
		audio.Play();
		
		time = 0.0f;
		// This first pause ignores input and always lasts 0.8 s; the later pauses can be cut short
		// by any key after 0.1 s.
		while (time < kMaximumWait)
		{
			time += Time.deltaTime;
			yield return 0;
		}
				
		text += string.Format("Time left    \t{0}\t x {1}\t = {2}\n", HUDCountDown.FormatTimeDeciseconds(timeLeft), kPointsPerSecond, Mathf.Ceil(timeLeft * kPointsPerSecond));
		textMesh.text = text;
		audio.Play();
		
		time = 0.0f;
		while (time < kMaximumWait && !(Input.anyKey && time > kMinimumWait))
		{
			time += Time.deltaTime;
			yield return 0;
		}
				
		text += string.Format("Bonus points \t   \t      \t   {0}\n", bonusPoints);
		textMesh.text = text;
		audio.Play();
		
		time = 0.0f;
		while (time < kMaximumWait && !(Input.anyKey && time > kMinimumWait))
		{
			time += Time.deltaTime;
			yield return 0;
		}
				
		text += string.Format("Total Score  \t   \t      \t   {0}\n", totalScore);
		textMesh.text = text;
		audio.Play();
		
		time = 0.0f;
		while (time < kMaximumWait && !(Input.anyKey && time > kMinimumWait))
		{
			time += Time.deltaTime;
			yield return 0;
		}
		
		yield return new WaitForSeconds(1.5f);
		SequenceController.singleton.LevelIsFinished();
	}
}
