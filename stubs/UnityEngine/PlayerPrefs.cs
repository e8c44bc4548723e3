// Stand-in for the Unity engine's PlayerPrefs (not the engine's code): saved key/value pairs, kept in the JSON
// file PlayerPrefs.json in Application.persistentDataPath, written on every change and read on first use.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, string> prefs;

		public static void SetString(string key, string value) {
			Prefs[key] = value;
			Write();
		}

		// "" when there is no such key.
		public static string GetString(string key) {
			string value;
			return Prefs.TryGetValue(key, out value) && value != null ? value : "";
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key) {
			if (Prefs.Remove(key)) {
				Write();
			}
		}

		public static void DeleteAll() {
			Prefs.Clear();
			Write();
		}

		// Every change is written at once.
		public static void Save() { }

		// Forgets the copy in memory: the next use reads the file again (from the data folder of that time).
		internal static void Reload() { prefs = null; }

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					string path = FilePath;
					prefs = File.Exists(path)
						? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
						: new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		private static void Write() {
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
		}
	}
}
