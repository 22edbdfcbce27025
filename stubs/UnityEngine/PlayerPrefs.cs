// Stand-in for UnityEngine.PlayerPrefs: kept in a text file (one "key<TAB>type<TAB>value" a line),
// read at first use and written on Save and on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = "prefs.txt";
		static Dictionary<string, object> values;

		// The player's --prefs FILE; tests point it at a file of their own.
		public static string FilePath { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(file)) return values;
				foreach (string line in File.ReadAllLines(file))
				{
					string[] p = line.Split(new[] { '\t' }, 3);
					if (p.Length < 3) continue;
					string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
					if (p[1] == "i") values[p[0]] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[1] == "f") values[p[0]] = float.Parse(v, CultureInfo.InvariantCulture);
					else values[p[0]] = v;
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
				lines.Add(kv.Key + "\t" + type + "\t" + v);
			}
			File.WriteAllLines(file, lines.ToArray());
		}
	}
}
