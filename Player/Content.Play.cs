using UnityEngine;
public static partial class Content
{
	public static void BuildChapterWelcome() { }
	public static void BuildPlayLevel(int level) { }
	public static GameManager GameManagerPrefab() { return null; }
}
