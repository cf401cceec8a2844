using UnityEngine;
public static partial class Content
{
	public static void BuildLoader() { }
}
