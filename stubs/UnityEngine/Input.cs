// Stand-in for the Unity engine's Input (not the engine's code): the device's input, fed by the host.
//
// Host API (not Unity's):
//   Input.PressKey(KeyCode key)             the key reads as pressed (GetKeyDown) during the next frame only
//   Input.SetTouches(params Touch[] touches) the touches from now on (new Touch(position, phase) makes one);
//                                           at the end of each frame Began and Moved become Stationary and
//                                           Ended and Canceled touches are gone
//   Input.SetAttitude(Quaternion attitude)  the gyroscope's attitude (identity until set)
// EngineHost calls Input.EndFrame() at the end of every frame and Input.Reset() to go back to the defaults.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static Touch[] currentTouches = new Touch[0];
		private static Gyroscope gyroscope = new Gyroscope();
		private static LocationService locationService = new LocationService();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static Gyroscope gyro { get { return gyroscope; } }
		// The accelerometer's reading: the device lies face up.
		public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
		public static LocationService location { get { return locationService; } }

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetTouches(params Touch[] touches) { currentTouches = (Touch[])(touches ?? new Touch[0]).Clone(); }
		public static void SetAttitude(Quaternion attitude) { gyroscope.attitude = attitude; }

		internal static void EndFrame() {
			keysDown.Clear();
			var left = new List<Touch>();
			foreach (Touch t in currentTouches) {
				if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) {
					left.Add(new Touch(t.position, TouchPhase.Stationary));
				} else if (t.phase == TouchPhase.Stationary) {
					left.Add(t);
				}
			}
			currentTouches = left.ToArray();
		}

		internal static void Reset() {
			keysDown.Clear();
			currentTouches = new Touch[0];
			gyroscope = new Gyroscope();
			locationService = new LocationService();
		}
	}
}
