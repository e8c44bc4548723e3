// Stand-in for the Unity engine's iPhoneUtils (not the engine's code): a movie would play full screen; there is
// none to show, so it is over at once.
namespace UnityEngine {
	public static class iPhoneUtils {
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) {
		}
	}
}
