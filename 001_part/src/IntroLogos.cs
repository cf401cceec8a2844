using System.Collections;
using UnityEngine;

public class IntroLogos : MonoBehaviour
{
    // Amount of time the title screens stay up, counted from the moment
    // the fade. This should be at least as long as the longest rumble
    // sound.
    const float kTitleScreenFinishTime = 2.0f;

    // Amount of time before a keypress starts affecting
    // the title screens. Also counts from after the fades.
    const float kTitleMinScreenTime = 0.5f;

    public GameObject m_Ambrosia;
    public GameObject m_Gooball;
    private float m_Time = 0.0f;
	
    private IEnumerator CoroutineUpdate()
    {
        // First logo stays up to kTitleScreenFinishTime; a key only skips after
        // kTitleMinScreenTime.
        while(m_Time <= kTitleScreenFinishTime)
        {
            if(m_Time > kTitleMinScreenTime && Input.anyKey)
                break;

            m_Time += Time.deltaTime;
            yield return 0;
        }

		// Fade returns its duration; waiting it out hides the camera switch behind the fade.
		float timing = Fadeout.Fade( new Color( 0,0,0,0 ));
        yield return new WaitForSeconds(timing);

		// Swap camera over to Gooball
        m_Ambrosia.camera.enabled = false;
        m_Gooball.camera.enabled = true;

		// Waits the same time again for the fade back in.
		yield return new WaitForSeconds(timing);

        // do the rest of the title screens, with the fancy GOOBALL logo at the end
        m_Time = 0.0f;
        // The second screen lasts as long as one fade, with the same key skip rule.
        while(m_Time <= timing)
        {
            if(m_Time > kTitleMinScreenTime && Input.anyKey)
                break;

            m_Time += Time.deltaTime;
            yield return 0;
        }

		// Moves on 0.3 seconds before the final fade completes.
		yield return new WaitForSeconds ( Fadeout.Fade( new Color( 0,0,0,0 )) - 0.3f);

        // Then off to #1.
		SequenceController.singleton.AttemptSequence("EnterDemoLoop", gameObject);
    }
}
