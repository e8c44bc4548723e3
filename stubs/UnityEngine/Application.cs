// Stand-in for the Unity engine's Application, the scene part (not the engine's code): a level load takes effect
// at the end of the frame (see EngineHost); the app's and device's part is in ApplicationInfo.cs.
namespace UnityEngine {
	public static partial class Application {
		public static string loadedLevelName { get { return EngineHost.loadedLevelName; } }

		public static void LoadLevel(string name) {
			EngineHost.QueueLoad(name, false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName) {
			return EngineHost.QueueLoad(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) {
			return EngineHost.QueueLoad(levelName, true);
		}

		// Asks the host to end the app (EngineHost.QuitRequested).
		public static void Quit() {
			EngineHost.RequestQuit();
		}
	}
}
