// Stand-in for UnityEngine.PlayerPrefs (Unity engine): typed key/values kept in a JSON file (PlayerLoopStandIn.PlayerPrefsPath,
// by default PlayerPrefs.json in Application.persistentDataPath), written on every change.
using System.Collections.Generic;
using System.Globalization;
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

		static readonly object s_Lock = new object();
		static Dictionary<string, Entry> s_Values;
		static string s_LoadedFrom;

		internal static string FilePath => PlayerLoopStandIn.PlayerPrefsPath ?? Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, Entry> Values
		{
			get
			{
				string path = FilePath;
				if (s_Values == null || s_LoadedFrom != path)
				{
					s_LoadedFrom = path;
					s_Values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path)) ?? new Dictionary<string, Entry>()
						: new Dictionary<string, Entry>();
				}
				return s_Values;
			}
		}

		/// <summary>
		/// Every change is written to the file at once through Save, while Unity keeps changes in
		/// memory until Save is called or the application quits.
		/// </summary>
		static void Set(string key, string type, string value)
		{
			lock (s_Lock)
			{
				Values[key] = new Entry { Type = type, Value = value };
				Save();
			}
		}

		static string Get(string key, string type)
		{
			lock (s_Lock)
				return Values.TryGetValue(key, out Entry e) && e.Type == type ? e.Value : null;
		}

		public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "string", value ?? string.Empty);

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) => GetString(key, string.Empty);
		public static string GetString(string key, string defaultValue) => Get(key, "string") ?? defaultValue;

		public static bool HasKey(string key) { lock (s_Lock) return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
				if (Values.Remove(key))
					Save();
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values.Clear();
				Save();
			}
		}

		public static void Save()
		{
			lock (s_Lock)
			{
				string path = FilePath;
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
				File.WriteAllText(path, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
			}
		}
	}
}
