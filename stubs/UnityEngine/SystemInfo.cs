// Stand-in for the Unity engine's SystemInfo (not the engine's code): fixed facts about a plausible device.
namespace UnityEngine {
	public static class SystemInfo {
		public static bool supportsGyroscope { get { return true; } }
		public static bool supportsAccelerometer { get { return true; } }
		public static string operatingSystem { get { return "Android OS 4.0.4 / API-15"; } }
		public static string deviceName { get { return "Stand-in device"; } }
		public static string deviceModel { get { return "Stand-in Phone"; } }
	}
}
