/*
 * Runs a 30 s countdown that loads demo levels in turn and returns to the main menu on timeout or
 * Space.
 */
using UnityEngine;

public class DemoFinishedLoop : MonoBehaviour {
	const float kTotalTime = 30.0f;
	public GameObject m_BackGroundCamera;
	public TextMesh counter;
	
	float m_Timer = kTotalTime;
	
	int[] m_Levels = new int[] {
				21,43,51,41,58
	};

	void Update () {
		DontDestroyOnLoad(this);
		
		BackgroundLevelCamera backThing = (BackgroundLevelCamera) m_BackGroundCamera.GetComponent(typeof(BackgroundLevelCamera));
		backThing.Enable();
		
		int v;
		
		m_Timer -=  Time.deltaTime;
		v = (int)(m_Timer);
		counter.text = "" + v;
		
		// Remaining time picks an array slot in reverse, then 3 is added. At 30 s, 5 clamps to 4,
		// giving slot 0 and level 24. At 15 s, 2 gives slot 2 and level 54.
		v = (int)(m_Timer / kTotalTime * m_Levels.Length);
		v = Mathf.Clamp(v, 0, m_Levels.Length-1 );
		v = m_Levels.Length - v - 1;
		v = m_Levels[v] + 3;
		
		if( Application.loadedLevel != v ) {
			System.Console.WriteLine("loading!{0}", v);
			Application.loadedLevel = v;	
		}
		
		if ((Input.GetKeyDown ("space"))) {
            Screen.fullScreen = false;
			Application.RegisterAmbrosiaNow();
			SequenceController.singleton.AttemptSequence("BackToMainMenu", gameObject);
       	}		
		
		if( m_Timer < 0 ) {
			SequenceController.singleton.AttemptSequence("BackToMainMenu", gameObject);
		}
	}
}
