// Stand-in for the engine: keys, axes, typed text and the mouse, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { E, Escape, I, O, R, Space, T }

	public class Input
	{
		static HashSet<string> s_Held = new HashSet<string>();
		static HashSet<string> s_Down = new HashSet<string>();
		static HashSet<string> s_Ignored = new HashSet<string>();
		static string s_Typed = "";
		internal static Vector3 s_MousePosition;
		internal static bool s_MouseButton;

		// Axis name: keys giving +1, keys giving -1.
		static Dictionary<string, string[][]> s_Axes = new Dictionary<string, string[][]>
		{
			{ "Horizontal", new[] { new[] { "right", "d" }, new[] { "left", "a" } } },
			{ "Vertical", new[] { new[] { "up", "w" }, new[] { "down", "s" } } },
			{ "HorizontalTilt", new[] { new[] { "l" }, new[] { "j" } } },
			{ "VerticalTilt", new[] { new[] { "u" }, new[] { "n" } } },
			{ "StateUp", new[] { new[] { "space" }, new string[0] } },
			{ "StateDown", new[] { new[] { "x" }, new string[0] } },
		};

		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

		internal static void Press(string key)
		{
			if (s_Held.Add(key))
				s_Down.Add(key);
			s_Ignored.Remove(key);
		}

		internal static void Release(string key)
		{
			s_Held.Remove(key);
			s_Ignored.Remove(key);
		}

		internal static void Type(string chars) { s_Typed += chars; }

		internal static void Clear()
		{
			s_Held.Clear(); s_Down.Clear(); s_Ignored.Clear(); s_Typed = "";
			s_MouseButton = false; s_MousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			s_Down.Clear();
			s_Typed = "";
		}

		public static bool GetKey(string name) { return s_Held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(string name) { return s_Down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool anyKey { get { return s_Held.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0 || s_Typed.Length > 0; } }
		public static string inputString { get { return s_Typed; } }
		public static Vector3 mousePosition { get { return s_MousePosition; } }
		/// <summary>
		/// Only button 0 is fed by the host, so any other button reads false, unlike Unity, which
		/// also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseButton; }

		static bool Held(string[] keys)
		{
			foreach (string k in keys)
				if (s_Held.Contains(k) && !s_Ignored.Contains(k))
					return true;
			return false;
		}

		/// <summary>
		/// An axis name missing from the table gives 0 here, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string name)
		{
			string[][] keys;
			if (!s_Axes.TryGetValue(name, out keys))
				return 0;
			return (Held(keys[0]) ? 1 : 0) - (Held(keys[1]) ? 1 : 0);
		}

		public static bool GetButton(string name) { return GetAxis(name) != 0; }

		// The axes read 0 until their keys are pressed anew.
		public static void NullInputAxes()
		{
			foreach (string[][] keys in s_Axes.Values)
				foreach (string[] side in keys)
					foreach (string k in side)
						if (s_Held.Contains(k))
							s_Ignored.Add(k);
		}
	}
}
