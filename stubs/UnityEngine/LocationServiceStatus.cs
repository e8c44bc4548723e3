// Stand-in for the Unity engine's LocationServiceStatus (not the engine's code): state of the location service.
namespace UnityEngine {
	public enum LocationServiceStatus {
		Stopped = 0,
		Running = 2
	}
}
