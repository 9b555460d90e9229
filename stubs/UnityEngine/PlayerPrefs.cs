// Stand-in for Unity's engine: PlayerPrefs, kept in prefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Entry
		{
			public string Type { get; set; }
			public string Value { get; set; }
		}

		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Values.Remove(key); }

		public static int GetInt(string key, int defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetFloat(string key, float value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }

		/// <summary>
		/// Writes every value as JSON to prefs.json under Application.persistentDataPath, unlike
		/// Unity, which keeps PlayerPrefs in a platform store such as the registry or a plist file.
		/// </summary>
		public static void Save()
		{
			SortedDictionary<string, Entry> file = new SortedDictionary<string, Entry>();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				Entry e = new Entry();
				e.Type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				e.Value = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture)
					: System.Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
				file[kv.Key] = e;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
		}

		internal static void Load()
		{
			s_Values.Clear();
			if (!File.Exists(FilePath)) return;
			Dictionary<string, Entry> file = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath));
			if (file == null) return;
			foreach (KeyValuePair<string, Entry> kv in file)
			{
				System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
				if (kv.Value.Type == "int") s_Values[kv.Key] = int.Parse(kv.Value.Value, inv);
				else if (kv.Value.Type == "float") s_Values[kv.Key] = float.Parse(kv.Value.Value, inv);
				else s_Values[kv.Key] = kv.Value.Value ?? "";
			}
		}
	}
}
