/*
 * Shows the welcome card for the current chapter, then hands off to the next sequence. Awake sets
 * the title, picks the picture by the current chapter and starts the music for the world of that
 * chapter's first level. Update counts down, then attempts "ContinueAfterChapterWelcome".
 */
using UnityEngine;

public class ChapterWelcome : MonoBehaviour 
{
	public TextMesh m_Title;
	public Renderer m_Picture;
	
	public Texture m_Ch0;
	public Texture m_Ch1;
	public Texture m_Ch2;
	public Texture m_Ch3;
	public Texture m_Ch4;
	public Texture m_Ch5;
	public Texture m_Ch6;
	public Texture m_Ch7;
	public Texture m_Ch8;
	public Texture m_Ch9;
	public Texture m_Ch10;
	
	int m_Count = 0;
	
	float m_TimeLeft = 4;
	Camera m_Camera;
	int m_LastUnlockedChapter;
	

	void Awake()
	{
		m_Camera = GetComponentInChildren(typeof(Camera)) as Camera;

		m_Title.text = MapInfo.GetChapterTitle();
		// The suffix is added in the editor, or when the current level has not been played yet.
		if (Application.isEditor || !PlayerState.singleton.IsLevelPlayed(PlayerState.singleton.currentLevel))
		{
			m_Title.text += " -Unlocked!";
		}

 		if (Application.isPanther)
		{
			// Chapters outside 0 to 10 leave the picture's material as it was.
			switch (PlayerState.singleton.currentChapter)
			{
			case 0:
				AssignTexture(m_Ch0);
				break;
			case 1:
				AssignTexture(m_Ch1);
				break;
			case 2:
				AssignTexture(m_Ch2);
				break;
			case 3:
				AssignTexture(m_Ch3);
				break;
			case 4:
				AssignTexture(m_Ch4);
				break;
			case 5:
				AssignTexture(m_Ch5);
				break;
			case 6:
				AssignTexture(m_Ch6);
				break;
			case 7:
				AssignTexture(m_Ch7);
				break;
			case 8:
				AssignTexture(m_Ch8);
				break;
			case 9:
				AssignTexture(m_Ch9);
				break;
			case 10:
				AssignTexture(m_Ch10);
				break;
			}
		}
		else
		{
			switch (PlayerState.singleton.currentChapter)
			{
			case 0:
				AssignTexture(m_Ch0);
				
				break;
			case 1:
				AssignTexture(m_Ch1);
				break;
			case 2:
				AssignTexture(m_Ch3);
				break;
			}
		}
		
		Level.World newWorld = MapInfo.GetWorld(MapInfo.GetFirstLevel(PlayerState.singleton.currentChapter));
		MusicPlayer.singleton.StartWorld(newWorld);
	}
	
	void AssignTexture(Texture tex)
	{
		m_Picture.material.SetTexture("_MainTex", tex);
		
	}
	
	void Update () {
		if (Input.anyKey)
		{
			// Holding any key drains the 4 s timer three times as fast, so a held key ends the
			// card after about 1.33 s.
			m_TimeLeft -= Time.deltaTime * 3.0f;
		}
		else
		{
			m_TimeLeft -= Time.deltaTime;
		}
		
		if (m_TimeLeft < 0)
		{
			SequenceController.singleton.AttemptSequence ("ContinueAfterChapterWelcome", gameObject);
			// Disabling stops Update, so the sequence is attempted only once.
			enabled = false;
			
		}	
	}

}
