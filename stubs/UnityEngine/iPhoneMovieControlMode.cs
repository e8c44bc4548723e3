// Stand-in for the Unity engine's iPhoneMovieControlMode (not the engine's code): how a full-screen movie can be controlled.
namespace UnityEngine {
	public enum iPhoneMovieControlMode {
		CancelOnTouch = 2
	}
}
