// Stand-in for the Unity engine's WaitForEndOfFrame (not the engine's code): yielded by a coroutine, it resumes
// it after every LateUpdate of the frame.
namespace UnityEngine {
	public sealed class WaitForEndOfFrame {
	}
}
