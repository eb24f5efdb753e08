// Plain stand-in for the Unity engine: PlayerPrefs kept in a text file (one "type key value" line each), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("DRONE_PREFS") ?? "playerprefs.txt";
		static Dictionary<string, object> values;

		/// <summary>The file the prefs are kept in; setting it reads the prefs from the new file.</summary>
		public static string path
		{
			get => file;
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, object> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => Unescape(p[1]), p => Parse(p[0], Unescape(p[2])))
			: new Dictionary<string, object>();

		static object Parse(string type, string text) => type == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
			: type == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "t" => "\t", "n" => "\n", "r" => "\r", var c => c });

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Every change is written to the file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save is called or the application quits.
			Save();
		}

		static void Save() => File.WriteAllLines(file, Values.Select(p =>
			(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(p.Key) + "\t" + Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}
}
