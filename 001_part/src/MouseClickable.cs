/*
 * On click, sends the message named by action to target, carrying the one field chosen by type and
 * ignoring the other two.
 */
using UnityEngine;

public class MouseClickable : MouseGUI {

	public enum Type
	{
		Int, String, Float
	};

	public GameObject target;
	public string action = "Clicked";
	public Type type;
	public string m_String;
	public int m_Int;
	public float m_Float;

	public override void MouseClick ()
	{
		switch(type)
		{
			case Type.Int:
				target.SendMessage(action, m_Int);
				break;
			case Type.String:
				target.SendMessage(action, m_String);
				break;
			case Type.Float:
				target.SendMessage(action, m_Float);
				break;		
		}
	}
}
