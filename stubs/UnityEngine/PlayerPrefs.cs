// Stand-in for the engine: player preferences, kept in a file in the host's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		internal static string s_Path;
		static Dictionary<string, JsonElement> s_Values = new Dictionary<string, JsonElement>();

		internal static void Load(string folder)
		{
			s_Path = Path.Combine(folder, "prefs.json");
			s_Values = File.Exists(s_Path)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_Path))
				: new Dictionary<string, JsonElement>();
		}

		static void Set(string key, object value)
		{
			s_Values[key] = JsonSerializer.SerializeToElement(value);
			// Each set rewrites the file at once once a folder is loaded, unlike Unity, which
			// writes preferences to disk only on Save or on quit.
			if (s_Path != null)
				File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Values));
		}

		static bool Get(string key, JsonValueKind kind, out JsonElement value)
		{
			return s_Values.TryGetValue(key, out value) && value.ValueKind == kind;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return Get(key, JsonValueKind.Number, out v) && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement v;
			return Get(key, JsonValueKind.Number, out v) ? v.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return Get(key, JsonValueKind.String, out v) ? v.GetString() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
