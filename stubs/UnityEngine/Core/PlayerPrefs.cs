// Stand-in for Unity's PlayerPrefs: kept in a plain text file (PlayerPrefs.txt, or the path in $PLAYERPREFS).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		internal static string path;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) {
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
							}
						}
					}
				}
				return values;
			}
		}

		static string FilePath
		{
			get { return path ?? System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
		}

		internal static void Reload()
		{
			values = null;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static void SetString(string key, string value)
		{
			// Newlines and tabs become spaces here, and each Set writes the file at once. Unity
			// keeps the string as given and writes to disk on PlayerPrefs.Save or on quit.
			Values[key] = (value ?? "").Replace("\n", " ").Replace("\t", " ");
			Save();
		}
	}
}
