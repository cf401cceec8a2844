/*
 * Sets up a chapter menu in Awake by giving each non-null chapter object the next index from
 * m_Count, showing it only when unlocked, and wiring its MouseClickable components to this
 * selector's camera and object. Each chapter's first child also gets that chapter's title in its
 * TextMesh. Clicked stores the chosen chapter in PlayerState before starting the "StartChapter"
 * sequence. Update starts "BackToMainMenu" when escape is held.
 */
using UnityEngine;

public class ChapterSelector : MonoBehaviour
{
	public GameObject m_Ch0;

	public GameObject m_Ch1;

	public GameObject m_Ch2;

	public GameObject m_Ch3;

	public GameObject m_Ch4;

	public GameObject m_Ch5;

	public GameObject m_Ch6;

	public GameObject m_Ch7;

	public GameObject m_Ch8;

	public GameObject m_Ch9;

	public GameObject m_Ch10;

	private Camera m_Camera;

	private int m_LastUnlockedChapter;

	private int m_Count;

	private void Awake()
	{
		m_Camera = GetComponentInChildren(typeof(Camera)) as Camera;
		m_LastUnlockedChapter = MapInfo.LastUnlockedChapter();
		// Ch0 is processed first, so it always gets index 0. Enter is then called on its
		// ChapterItem.
		ProcessChapter(m_Ch0);
		(m_Ch0.GetComponent(typeof(ChapterItem)) as ChapterItem).Enter();
		if (!Application.isPanther)
		{
			// Without isPanther, Ch3 is processed before Ch2, so Ch3 gets index 2 and Ch2 gets
			// index 3. The m_Count <= 2 rule can therefore show Ch3 while hiding Ch2. Ch3 then
			// takes Ch2's position and its up, down and sideways links.
			ProcessChapter(m_Ch1);
			ProcessChapter(m_Ch3);
			ProcessChapter(m_Ch2);
			ProcessChapter(m_Ch4);
			ProcessChapter(m_Ch5);
			ProcessChapter(m_Ch6);
			ProcessChapter(m_Ch7);
			ProcessChapter(m_Ch8);
			ProcessChapter(m_Ch9);
			ProcessChapter(m_Ch10);
			m_Ch3.transform.position = m_Ch2.transform.position;
			(m_Ch3.GetComponent(typeof(ChapterItem)) as ChapterItem).up = (m_Ch2.GetComponent(typeof(ChapterItem)) as ChapterItem).up;
			(m_Ch3.GetComponent(typeof(ChapterItem)) as ChapterItem).down = (m_Ch2.GetComponent(typeof(ChapterItem)) as ChapterItem).down;
			(m_Ch3.GetComponent(typeof(ChapterItem)) as ChapterItem).sideways = (m_Ch2.GetComponent(typeof(ChapterItem)) as ChapterItem).sideways;
		}
		else
		{
			ProcessChapter(m_Ch1);
			ProcessChapter(m_Ch2);
			ProcessChapter(m_Ch3);
			ProcessChapter(m_Ch4);
			ProcessChapter(m_Ch5);
			ProcessChapter(m_Ch6);
			ProcessChapter(m_Ch7);
			ProcessChapter(m_Ch8);
			ProcessChapter(m_Ch9);
			ProcessChapter(m_Ch10);
		}
	}

	private void Clicked(int chapter)
	{
		PlayerState.singleton.currentChapter = chapter;
		SequenceController.singleton.AttemptSequence("StartChapter", base.gameObject);
	}

	private void ProcessChapter(GameObject chapter)
	{
		if (!(chapter == null))
		{
			// Worked example: with the last unlocked chapter at 5 and isPanther false, indexes 0
			// to 2 are active and 3 and above are hidden.
			bool flag = Application.isPanther || m_Count <= 2;
			chapter.SetActiveRecursively(m_LastUnlockedChapter >= m_Count && flag);
			Treat(chapter, m_Count);
			// The chapter and its first child both need a MouseClickable. If either lacks one,
			// setting m_Int on it throws.
			Treat(chapter.transform.GetChild(0).gameObject, m_Count);
			(chapter.transform.GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).text = MapInfo.GetChapterTitle(m_Count);
			// The counter advances only for non-null chapters, so a null slot shifts every later
			// index down by one.
			int num = m_Count + 1;
			m_Count = num;
		}
	}

	private void Treat(GameObject obj, int n)
	{
		MouseClickable mouseClickable = obj.GetComponent(typeof(MouseClickable)) as MouseClickable;
		mouseClickable.m_Int = n;
		mouseClickable.theCamera = m_Camera;
		mouseClickable.target = base.gameObject;
	}

	private void Update()
	{
		// GetKey is true on every frame the key is held, so the sequence is attempted once per
		// frame until the key is released.
		if (Input.GetKey("escape"))
		{
			SequenceController.singleton.AttemptSequence("BackToMainMenu", base.gameObject);
		}
	}
}
