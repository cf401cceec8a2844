using System.Collections;
using UnityEngine;

/// <summary>
/// Plays each queued star group's animation one star at a time, then resets and drops played
/// groups.
/// </summary>
public class MapScreenStarNotifier : Behaviour
{
    public float m_SkipTime = 0.0f;
    private ArrayList m_StarLists = new ArrayList();
    private float m_TimeLeft = 0.0f;

    public void Queue(ArrayList stars)
    {
        m_StarLists.Add(stars);
        enabled = true;
    }

    private IEnumerator CoroutineUpdate()
    {
        m_TimeLeft = m_SkipTime;
        // Process pending stars while leaving the map star thing.
        while( m_StarLists.Count > 0 ) {
			ArrayList toRemove = new ArrayList();
		    for(int i = 0; i < m_StarLists.Count; i++)
		    {
		        ArrayList stars = m_StarLists[i] as ArrayList;
		        if(stars.Count == 0) {
					toRemove.Add(stars);
		        	continue;
				}
				foreach(object star_obj in stars) {
		        AnimationComponent anim = (AnimationComponent)((GameObject)star_obj).GetComponent(typeof(AnimationComponent));
		        anim.wrapMode = WrapMode.ClampForever;
		        anim.Play("MapScreenStar");
				// Waits for each star to finish before the next; ClampForever holds the last frame
				// once done.
				while(anim.isPlaying) {
					yield return 0;
				}
				}
				// A played group is reset and dropped below.
				toRemove.Add(stars);
		    }
			foreach( object stars in toRemove ) {
				if((stars as ArrayList).Count > 0) {
		        AnimationComponent anim = ((GameObject)(stars as ArrayList)[0]).GetComponent(typeof(AnimationComponent)) as AnimationComponent;
				anim.wrapMode = WrapMode.Default;
				anim.Rewind();
				anim.Sample();
				}
		        m_StarLists.Remove(stars);
			}
		    
		    // See if we're waiting for the skip time to elapse.
		    if(m_SkipTime > 0)
		    {
		        m_TimeLeft -= Time.deltaTime;
		        if(m_TimeLeft <= 0)
		        {
		            // Time's up!
		            break;
		        }
		    }
		}
    }
}
