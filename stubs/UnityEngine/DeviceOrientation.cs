// Stand-in for the Unity engine's DeviceOrientation (not the engine's code): the device's physical orientation.
namespace UnityEngine {
	public enum DeviceOrientation {
		Portrait = 1
	}
}
