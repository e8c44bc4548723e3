// Stand-in for the Unity engine's TouchPhase (not the engine's code): the phase of a touch in its life.
namespace UnityEngine {
	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}
}
