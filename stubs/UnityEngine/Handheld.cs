// Stand-in for the Unity engine's Handheld (not the engine's code): the device's own features; this one has no
// vibration motor to drive.
namespace UnityEngine {
	public static class Handheld {
		public static void Vibrate() {
		}
	}
}
