/*
 * Main-menu button. Hovering swaps in the highlight material, plays "shake" if idle and plays the
 * root's sound. Leaving restores the normal material, and clicking attempts the sequence named
 * m_ActionName.
 */
using UnityEngine;

public class MainMenuMouseGUI : MouseGUI {	
	public Material m_HighlightedMaterial;
	public Material m_NormalMaterial;
	public string m_ActionName;
	
	public override void MouseClick ()
	{
		SequenceController.singleton.AttemptSequence(m_ActionName, transform.root.gameObject);
	}

	public override void MouseEnter ()
	{
		renderer.material = m_HighlightedMaterial;

		if (!animation.isPlaying)
		{
			animation.Play("shake");
		}

		transform.root.audio.Play();
	}
	
	public override void MouseExit ()
	{
		renderer.material = m_NormalMaterial;
	}
}
