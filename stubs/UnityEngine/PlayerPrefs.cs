// Stand-in for the Unity engine: integer preferences kept in a text file of key=value lines.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		// Setting the path makes the next use load that file.
		public static string path {
			get { return file; }
			set {
				file = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int split = line.LastIndexOf('=');
							int value;
							if (split > 0 && int.TryParse(line.Substring(split + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) {
								values[line.Substring(0, split)] = value;
							}
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Every call rewrites the file here; Unity keeps changes in memory until Save or a normal
		/// quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) {
				lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}
	}
}
