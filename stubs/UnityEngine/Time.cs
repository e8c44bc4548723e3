// Stand-in for the Unity engine's Time (not the engine's code): frames of a fixed step (EngineHost.FrameTime);
// game time advances by the step times timeScale, real time by the step.
namespace UnityEngine {
	public static class Time {
		private static double now;        // Time.time, kept in double so that many small steps add up exactly enough
		private static double real;
		private static double levelStart;
		private static float delta = EngineHost.FrameTime;
		private static float scale = 1f;
		private static int frames;
		private static bool levelLoaded;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
		public static int frameCount { get { return frames; } }

		// Takes effect from the next frame on (its deltaTime); 0 stops game time.
		public static float timeScale {
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static double exactTime { get { return now; } }

		// End of a frame: the next one begins.
		internal static void Advance() {
			frames++;
			delta = EngineHost.FrameTime * scale;
			now += delta;
			real += EngineHost.FrameTime;
			if (levelLoaded) {
				levelStart = now;
				levelLoaded = false;
			}
		}

		// A level was loaded in this frame: timeSinceLevelLoad counts from the next one.
		internal static void LevelLoaded() {
			levelLoaded = true;
		}

		internal static void Reset() {
			now = real = levelStart = 0;
			delta = EngineHost.FrameTime;
			scale = 1f;
			frames = 0;
			levelLoaded = false;
		}
	}
}
