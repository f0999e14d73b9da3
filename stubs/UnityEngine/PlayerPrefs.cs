// Stands in for the Unity engine's PlayerPrefs: saved values kept in one file (Engine.PrefsPath),
// one line a key "type key value", sorted by key, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(System.StringComparer.Ordinal);

		static PlayerPrefs () { Load(); }

		internal static void Load () {
			values.Clear();
			if (!File.Exists(Engine.PrefsPath))
				return;
			foreach (string line in File.ReadAllLines(Engine.PrefsPath)) {
				string[] parts = line.Split(new[] { ' ' }, 3);
				if (parts.Length < 3)
					continue;
				if (parts[0] == "int")
					values[parts[1]] = int.Parse(parts[2]);
				else if (parts[0] == "string")
					values[parts[1]] = Unescape(parts[2]);
			}
		}

		static void Save () {
			File.WriteAllLines(Engine.PrefsPath, values.Select(p => p.Value is int
				? "int " + p.Key + " " + p.Value
				: "string " + p.Key + " " + ((string)p.Value).Replace("\\", "\\\\").Replace("\n", "\\n")));
		}

		static string Unescape (string s) {
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length)
					b.Append(s[++i] == 'n' ? '\n' : s[i]);
				else
					b.Append(s[i]);
			}
			return b.ToString();
		}

		public static bool HasKey (string key) { return values.ContainsKey(key); }

		public static int GetInt (string key) { return GetInt(key, 0); }

		public static int GetInt (string key, int defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString (string key) { return GetString(key, ""); }

		public static string GetString (string key, string defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		/// <summary>
		/// Every set rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt (string key, int value) {
			values[key] = value;
			Save();
		}

		public static void SetString (string key, string value) {
			values[key] = value ?? "";
			Save();
		}

		public static void DeleteAll () {
			values.Clear();
			Save();
		}
	}
}
