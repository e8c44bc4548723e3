// Stand-in for the Unity engine's immediate-mode GUI (not the engine's code): nothing is drawn or clicked.
namespace UnityEngine {
	public static class GUI {
		public static bool Button(Rect position, string text) { return false; }
	}
}
