// The start program: the host's part and no more. It starts a fresh engine on a data folder,
// builds the loader scene and runs frames in real time until the game quits (or Ctrl+C).
// Keys typed in the terminal are held for a few frames each; whenever the visible texts change,
// one line shows them, each with its renderer's material in brackets.
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public static class Program
{
	const float kFrame = 0.02f;
	const int kHoldFrames = 8;

	public static int Main(string[] args)
	{
		string folder = "PlayerData";
		double seconds = double.MaxValue;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seconds" && i + 1 < args.Length)
				seconds = double.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
			else
				folder = args[i];
		}
		Content.Start(System.IO.Path.GetFullPath(folder));
		bool terminal = !System.Console.IsInputRedirected;
		Dictionary<string, int> held = new Dictionary<string, int>();
		string shown = null;
		double nextCheck = 0;
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (!Host.quitRequested && clock.Elapsed.TotalSeconds < seconds)
		{
			while (terminal && System.Console.KeyAvailable)
				Feed(System.Console.ReadKey(true), held);
			double now = clock.Elapsed.TotalSeconds;
			Host.Frame((float)(now - last));
			last = now;
			foreach (string key in new List<string>(held.Keys))
				if (--held[key] <= 0)
				{
					held.Remove(key);
					Host.Release(key);
				}
			if (now >= nextCheck)
			{
				nextCheck = now + 0.5;
				string texts = VisibleTexts();
				if (texts != shown)
					System.Console.WriteLine(shown = texts);
			}
			double wait = kFrame - (clock.Elapsed.TotalSeconds - now);
			if (wait > 0)
				System.Threading.Thread.Sleep((int)(wait * 1000));
		}
		return 0;
	}

	// Arrows, return, escape, space and backspace by their names; letters and digits as themselves.
	static void Feed(System.ConsoleKeyInfo info, Dictionary<string, int> held)
	{
		string key = null;
		switch (info.Key)
		{
			case System.ConsoleKey.UpArrow: key = "up"; break;
			case System.ConsoleKey.DownArrow: key = "down"; break;
			case System.ConsoleKey.LeftArrow: key = "left"; break;
			case System.ConsoleKey.RightArrow: key = "right"; break;
			case System.ConsoleKey.Enter: key = "return"; Host.Type("\n"); break;
			case System.ConsoleKey.Escape: key = "escape"; break;
			case System.ConsoleKey.Spacebar: key = "space"; Host.Type(" "); break;
			case System.ConsoleKey.Backspace: key = "backspace"; Host.Type("\x7F"); break;
			default:
				if (char.IsLetterOrDigit(info.KeyChar))
				{
					key = char.ToLowerInvariant(info.KeyChar).ToString();
					Host.Type(info.KeyChar.ToString());
				}
				break;
		}
		if (key == null)
			return;
		if (!held.ContainsKey(key))
			Host.Press(key);
		held[key] = kHoldFrames;
	}

	// The texts of the active TextMeshes, each followed by its renderer's material name.
	public static string VisibleTexts()
	{
		List<string> parts = new List<string>();
		foreach (TextMesh mesh in World.Live<TextMesh>())
		{
			if (string.IsNullOrEmpty(mesh.text))
				continue;
			Renderer r = mesh.renderer;
			parts.Add(mesh.text.Replace("\n", " / ") + (r != null && r.material != null ? " [" + r.material.name + "]" : ""));
		}
		return string.Join(" | ", parts);
	}
}
