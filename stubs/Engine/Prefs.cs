// Part of a plain stand-in for the Unity engine (not Unity's code): PlayerPrefs, kept in a file in EngineHost.PrefsFolder or in memory.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> sValues = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		/// <summary>
		/// Each setter, and DeleteAll, rewrites the whole file at once when PrefsFolder is set.
		/// Unity keeps changes in memory and writes them on quit or on a call to PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { sValues[key] = value; Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return sValues.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { sValues[key] = value; Save(); }
		public static bool HasKey(string key) { return sValues.ContainsKey(key); }
		public static void DeleteAll() { sValues.Clear(); Save(); }

		private static string FilePath { get { return EngineHost.PrefsFolder == null ? null : Path.Combine(EngineHost.PrefsFolder, "PlayerPrefs.txt"); } }

		/// <summary>One line a key: kind (i or s), key and value, tab-separated and escaped.</summary>
		private static void Save()
		{
			string path = FilePath;
			if (path == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in sValues)
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : (string)kv.Value)).Append('\n');
			Directory.CreateDirectory(EngineHost.PrefsFolder);
			File.WriteAllText(path, sb.ToString());
		}

		internal static void Load()
		{
			sValues.Clear();
			string path = FilePath;
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i")
					sValues[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else
					sValues[key] = value;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}
	}
}
