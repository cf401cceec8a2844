/*
 * Each frame any key is held, asks the SequenceController singleton, if present, to attempt
 * DemoLoopFinished.
 */
using UnityEngine;

public class DemoLoop : MonoBehaviour 
{
    void Update()
    {
        if (Input.anyKey)
        {
            if (SequenceController.singleton != null)
            	SequenceController.singleton.AttemptSequence("DemoLoopFinished", gameObject);
        }
    }

}
