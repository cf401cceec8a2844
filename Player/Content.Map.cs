using UnityEngine;
public static partial class Content
{
	public static void BuildMapScreen() { }
	public static void BuildChapterSelection() { }
}
