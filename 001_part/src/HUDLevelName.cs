/*
 * Sets the text mesh to the current level's title once, in Awake, through MapInfo.GetTitle.
 */
using UnityEngine;

public class HUDLevelName : MonoBehaviour
{
    public HUDLevelName() {
    }
    private void Awake()
	{
		textMesh.text = MapInfo.GetTitle();
	}
}
