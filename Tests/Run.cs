// Drives the engine for the tests: a fresh world on a temp data folder with the player's own
// content, frames of game time, and keys.
using UnityEngine;

public static class Run
{
	public static string Start()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "balltest-" + System.Guid.NewGuid().ToString("N"));
		Content.Start(folder);
		return folder;
	}

	public static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++)
			Host.Frame(seconds);
	}

	public static void Seconds(float seconds)
	{
		Frames((int)System.Math.Ceiling(seconds / 0.02f));
	}

	// Runs frames until the condition holds; false when it did not within the time.
	public static bool Until(System.Func<bool> condition, float seconds = 30)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			if (condition())
				return true;
			Host.Frame(0.02f);
		}
		return condition();
	}

	// Presses a key for one frame and releases it.
	public static void Tap(string key)
	{
		Host.Press(key);
		Host.Frame(0.02f);
		Host.Release(key);
		Host.Frame(0.02f);
	}

	public static string Texts() { return Program.VisibleTexts(); }
}
