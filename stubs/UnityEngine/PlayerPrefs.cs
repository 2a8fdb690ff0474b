// Stand-in for Unity's PlayerPrefs: keys kept in one file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
					s_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				return s_values;
			}
		}

		internal static void Reload() { s_values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		/// <summary>
		/// Each set and delete rewrites the whole file at once, while Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string def) { return Values.TryGetValue(key, out string v) ? v : def; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def; }
	}
}
