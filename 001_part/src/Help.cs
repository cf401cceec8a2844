/*
 * Shows a help string while the player is in the trigger and keeps it up for at least three
 * seconds from entry.
 */
using UnityEngine;

public class Help : EnterExitTrigger {
    private const float kMinimumStayTime = 3.0f;

    public string m_Help = "ENTER HELPSTRING";
    private float m_EnterTime = -1;

	public override void EnterTrigger () {
		CancelInvoke();
		HelpRenderer.singleton.ShowHelp(m_Help.ToUpper());
		m_EnterTime = Time.time;
	}

	public override void ExitTrigger () {
		CancelInvoke("RemoveHelp");
		// Entering at 10 and leaving at 11 removes the help 2 seconds later.
		Invoke("RemoveHelp", m_EnterTime - Time.time + kMinimumStayTime);
	}

	void RemoveHelp () {
		if (HelpRenderer.singleton != null) {
			HelpRenderer.singleton.RemoveHelp(m_Help.ToUpper());
		}
	}
	
}
