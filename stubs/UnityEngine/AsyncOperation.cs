// Stand-in for the Unity engine's AsyncOperation (not the engine's code): yielded by a coroutine, it resumes it
// once the operation is done. One made with `new AsyncOperation()` is done at once; a level load is done once
// the level has been loaded at the end of its frame.
namespace UnityEngine {
	public sealed class AsyncOperation {
		internal AsyncOperation() {
			isDone = true;
		}

		internal bool isDone { get; set; }
	}
}
