// Stand-in for the Unity engine's Application, the part about the app and its device (not the engine's code);
// the scene part is in Application.cs. The integrity check stays in force: genuine is always false.
using System;
using System.IO;

namespace UnityEngine {
	public static partial class Application {
		private static UserAuthorization authorized;

		public static bool isPlaying { get { return true; } }
		public static bool genuineCheckAvailable { get { return true; } }
		public static bool genuine { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;

		// The folder GAME_DATA_DIR names, else ~/.ghostgame; made when asked for.
		public static string persistentDataPath {
			get {
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) {
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ghostgame");
				}
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string temporaryCachePath {
			get { return Directory.CreateDirectory(Path.Combine(persistentDataPath, "cache")).FullName; }
		}

		// The user grants what is asked at once.
		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) {
			authorized |= mode;
			return new AsyncOperation();
		}

		public static bool HasUserAuthorization(UserAuthorization mode) { return (authorized & mode) == mode; }
	}
}
