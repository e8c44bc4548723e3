// Stand-in for the Unity engine's Bounds (not the engine's code): an axis-aligned box given by centre and size.
namespace UnityEngine {
	public struct Bounds {
		private Vector3 c;
		private Vector3 s;

		internal Bounds(Vector3 center, Vector3 size) {
			c = center;
			s = size;
		}

		public Vector3 center { get { return c; } }
		public Vector3 size { get { return s; } }
	}
}
