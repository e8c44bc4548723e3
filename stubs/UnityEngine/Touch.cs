// Stand-in for the Unity engine's Touch (not the engine's code): one finger on the screen, in pixels.
namespace UnityEngine {
	public struct Touch {
		private Vector2 pos;
		private TouchPhase ph;

		// For the host (see Input.SetTouches).
		public Touch(Vector2 position, TouchPhase phase) {
			pos = position;
			ph = phase;
		}

		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return ph; } }
	}
}
