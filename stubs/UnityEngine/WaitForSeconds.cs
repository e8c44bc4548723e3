// Stand-in for the Unity engine's WaitForSeconds (not the engine's code): yielded by a coroutine, it resumes it
// once that many seconds of scaled time (Time.time) have passed, on a later frame.
namespace UnityEngine {
	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
