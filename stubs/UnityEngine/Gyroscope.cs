// Stand-in for the Unity engine's Gyroscope (not the engine's code): its attitude is set by the host (Input.SetAttitude).
namespace UnityEngine {
	public class Gyroscope {
		internal Gyroscope() {
		}

		public bool enabled { get; set; }
		public Quaternion attitude { get; internal set; } = Quaternion.identity;
	}
}
