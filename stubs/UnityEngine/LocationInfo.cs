// Stand-in for the Unity engine's LocationInfo (not the engine's code): a location fix (degrees).
namespace UnityEngine {
	public struct LocationInfo {
		public float latitude { get; private set; }
		public float longitude { get; private set; }
	}
}
