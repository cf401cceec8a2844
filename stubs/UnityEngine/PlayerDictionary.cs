// Stand-in for the engine: the player's stats dictionary, written to a stats file, and the event
// log, both in the host's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class PlayerDictionary
	{
		internal static string s_StatsPath, s_EventsPath;
		static Dictionary<string, float> s_Values = new Dictionary<string, float>();
		// A stat may be NaN or infinite (a frame rate over no time), as the engine writes it.
		static JsonSerializerOptions s_Options = new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals };

		internal static void Load(string folder)
		{
			s_StatsPath = Path.Combine(folder, "stats.json");
			s_EventsPath = Path.Combine(folder, "events.log");
			s_Values = File.Exists(s_StatsPath)
				? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(s_StatsPath), s_Options)
				: new Dictionary<string, float>();
		}

		public static void SetFloat(string key, float value) { s_Values[key] = value; }

		public static float GetFloat(string key, float defaultValue)
		{
			float v;
			return s_Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void Clear() { s_Values.Clear(); }

		public static void Write()
		{
			File.WriteAllText(s_StatsPath, JsonSerializer.Serialize(s_Values, s_Options));
		}

		public static void PrintEvent(string text)
		{
			File.AppendAllText(s_EventsPath, text);
		}
	}
}
