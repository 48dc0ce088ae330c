// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in PlayerPrefs.txt under
// Application.persistentDataPath, one entry a line: "i" or "s", key and value, tab-separated,
// with \ tab and line breaks escaped. Read at first use, written by Save (and by Application.Quit).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_prefs != null) return s_prefs;
				s_prefs = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return s_prefs;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string value = Unescape(f[2]);
					int i;
					if (f[0] == "i" && int.TryParse(value, out i)) s_prefs[Unescape(f[1])] = i;
					else if (f[0] == "s") s_prefs[Unescape(f[1])] = value;
				}
				return s_prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in Prefs)
				sb.Append(p.Value is int ? "i" : "s").Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.ToString())).Append('\n');
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		// PlayerLoop.Reset: the loaded copy is dropped; the file is read again at next use.
		internal static void Reset() { s_prefs = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
