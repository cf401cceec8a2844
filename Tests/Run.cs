// Drives the engine for the tests: a fresh world on a temp data folder with the player's own
// content, frames of game time, and keys.
using UnityEngine;

public static class Run
{
	public static string NewFolder()
	{
		return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "balltest-" + System.Guid.NewGuid().ToString("N"));
	}

	// A fresh world with the loader scene, as a new run of the player on folder (a new one by default).
	public static string Start(string folder = null)
	{
		folder = folder ?? NewFolder();
		NewProcess();
		Content.Start(folder);
		return folder;
	}

	static System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object> s_Initial;

	// The game's statics as a new process has them (MapInfo builds its table once per process):
	// taken on first use, before any test changed them, and put back each time.
	public static void NewProcess()
	{
		if (s_Initial == null)
		{
			s_Initial = new System.Collections.Generic.Dictionary<System.Reflection.FieldInfo, object>();
			System.Reflection.BindingFlags all = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
			foreach (System.Type type in typeof(SequenceController).Assembly.GetTypes())
				if (!type.ContainsGenericParameters)
					foreach (System.Reflection.FieldInfo field in type.GetFields(all))
						if (!field.IsLiteral && !field.IsInitOnly)
							s_Initial[field] = Copy(field.GetValue(null));
		}
		foreach (var pair in s_Initial)
			pair.Key.SetValue(null, Copy(pair.Value));
	}

	static object Copy(object value)
	{
		return value is System.Array ? ((System.Array)value).Clone() : value;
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
