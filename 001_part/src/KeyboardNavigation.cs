using UnityEngine;

public class KeyboardNavigation : MonoBehaviour{
	public GameObject target;    // Logo we're linking the script with
	public GameObject up;        // Other logo to link to when pressing up
	public GameObject down;      // Other logo to link to when pressing down
	
	public GameObject sideways;  // Other object to link to when pressing left or right
	    
	private int index;           // Our own index
	private bool hasFocus = false;  // Do we have focus right  now?
	
	public void Start(){
		// Expects a MouseClickable on the parent; without one, this line throws.
		MouseClickable m = this.transform.parent.GetComponent(typeof(MouseClickable)) as MouseClickable;
		index = m.m_Int;

		// Disable this script for all but the first link
		if (index != 0) {
			this.enabled = false;
		}
		
		// The first link should be focused in the beginning
		else {
			hasFocus = true;
		}
	}	
	
	public void Update(){
		if(!hasFocus) {
			return;
		}
		
		// Check for link changes using vertical axes
		float v = Input.GetAxis("Vertical");
		bool up2 = (v < -0.1f) ? true : false;
		bool down2 = (v > 0.1f) ? true : false;
		
		// Button activation
		bool enterDown = Input.GetKeyDown("enter") || Input.GetKeyDown("return");
		bool escDown = Input.GetKeyDown("escape");
	}
}
