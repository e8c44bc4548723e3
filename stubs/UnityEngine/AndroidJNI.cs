// Stand-in for the Unity engine's AndroidJNI (not the engine's code): there is no Java VM, so frames of local
// references have nothing to hold.
namespace UnityEngine {
	public static class AndroidJNI {
		public static int PushLocalFrame(int capacity) { return 0; }
		public static nint PopLocalFrame(nint result) { return result; }
	}
}
