// Stand-in for the Unity engine's KeyCode (not the engine's code): key identifiers (on the device, Escape is the Back key).
namespace UnityEngine {
	public enum KeyCode {
		Escape = 27
	}
}
