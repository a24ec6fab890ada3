// Stand-in for Unity's services: Application, Screen (a 720 x 1280 phone), PlayerPrefs (a text
// file in persistentDataPath), Resources (files beside the program), Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum SystemLanguage { English, Korean, Unknown }

	public static class Application {
		public static int targetFrameRate = -1;

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				// Only the first letters of LANG decide, so "en_US" gives English, "ko_KR" Korean,
				// and an unset LANG or any other language gives Unknown; Unity asks the operating
				// system instead and knows many more languages.
				return lang.StartsWith("en") ? SystemLanguage.English : lang.StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		// At the end of the frame.
		public static void LoadLevel(string name) { Player.QueueLoad(name); }
	}

	public static class Screen {
		/// <summary>
		/// Unity reports the device's real screen; these values never change.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320f; } }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath)) {
							int tab = line.LastIndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() {
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(FilePath, lines);
		}

		public static void DeleteAll() {
			values = new Dictionary<string, int>();
			Save();
		}
	}

	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public static class Resources {
		// Resources/<path>.json or .txt in the program's folder; null when there is none.
		public static Object Load(string path) {
			foreach (string ext in new[] { ".json", ".txt" }) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
