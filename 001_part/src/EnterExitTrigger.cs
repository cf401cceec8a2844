using UnityEngine;

public class EnterExitTrigger : MonoBehaviour 
{
    /// <summary>
    /// -1 means outside. Otherwise this holds the fixed-step count of the last trigger contact.
    /// </summary>
    int m_LastCollision = -1;

    /// <summary>
    /// Starts disabled. Update runs only while inside, and the first fixed step without contact
    /// counts as exit.
    /// </summary>
    void Reset() { enabled = false; }
    void Update() 
    {
        // Make sure this is unlike the collision trigger is only called once per physics simulation tick.
        if (m_LastCollision == Time.fixedFrameCount)
            return;

        // Not called from trigger handler during physics - thus it is outside.
        if (m_LastCollision == -1)
        	Debug.Log("EnterExitTrigger has to be disabled on startup", this);
        m_LastCollision = -1;
        enabled = false;
        ExitTrigger ();
    }

    // Called from trigger handler. Return if this call resulted from an enter event.
    bool CollisionEvent(Collider other)
    {
        // Enter it the first time we touch an object (Sets it to 0)
        if (m_LastCollision == -1)
        {
            enabled = true;
            EnterTrigger ();
        }

        // Storing the step count keeps Update from exiting while contacts continue.
        m_LastCollision = Time.fixedFrameCount;
        return true;
    }

	public virtual void EnterTrigger () {}
	public virtual void ExitTrigger () {}
}
