// Stand-in for the Unity engine's LocationService (not the engine's code): it runs when started but the user has
// not enabled it and there is never a fix, so lastData stays at zero.
namespace UnityEngine {
	public class LocationService {
		internal LocationService() {
		}

		public LocationServiceStatus status { get; private set; }
		public bool isEnabledByUser { get { return false; } }
		public LocationInfo lastData { get { return new LocationInfo(); } }

		public void Start() { status = LocationServiceStatus.Running; }
	}
}
