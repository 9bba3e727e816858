// Stand-in for Unity's Application, SceneManager, PlayerPrefs (kept in a file under
// persistentDataPath), Resources (the bundled Resources folder) and Social (prints `[social] …`).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string version = "1.0";
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.dataPath); return Host.dataPath; } }
		public static string loadedLevelName { get { return Host.sceneName; } }
		public static NetworkReachability internetReachability { get { return Host.offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void LoadLevel(string name) { Host.LoadScene(name); }
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
		public static void Quit() { Host.quit = true; }
	}

	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Load() {
			store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static int GetInt(string key) { return store.ints.TryGetValue(key, out int value) ? value : 0; }
		public static string GetString(string key) { return store.strings.TryGetValue(key, out string value) ? value : ""; }

		public static void SetInt(string key, int value) {
			// Every Set writes the whole store to disk at once, whereas Unity keeps changes in
			// memory until Save is called or the app quits.
			store.ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value) {
			store.strings[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store)); }
	}

	public static class Resources {
		public static Object Load(string path) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] found = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*") : new string[0];
			// Any matching file comes back as a TextAsset of its text, whereas Unity returns the
			// asset's own type.
			return found.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(found[0]) };
		}
	}

	public static class Social {
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine("[social] achievement " + achievementID + " " + progress);
			// Reports success at once, whereas Unity passes on the social platform's real outcome.
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Console.WriteLine("[social] score " + score + " to " + board);
			callback(true);
		}

		public static void ShowAchievementsUI() { Console.WriteLine("[social] achievements shown"); }
		public static void ShowLeaderboardUI() { Console.WriteLine("[social] leaderboard shown"); }
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Host.sceneName }; }
	}
}
