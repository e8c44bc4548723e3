// Stand-in for the Unity engine's Screen (not the engine's code): a fixed 960 x 640 landscape screen.
namespace UnityEngine {
	public static class Screen {
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
