// Stand-in for the Unity engine's Rect (not the engine's code): an axis-aligned rectangle (x, y, width, height).
namespace UnityEngine {
	public struct Rect {
		private float x;
		private float y;
		private float w;
		private float h;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			w = width;
			h = height;
		}

		public float width { get { return w; } }
		public float height { get { return h; } }

		// Uses the point's x and y; the left and bottom edges are inside, the right and top ones are not.
		public bool Contains(Vector3 point) {
			return point.x >= x && point.x < x + w && point.y >= y && point.y < y + h;
		}
	}
}
