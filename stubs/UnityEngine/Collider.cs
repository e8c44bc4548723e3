// Stand-in for the Unity engine's Collider (not the engine's code): a shape in the world for Physics.Raycast and
// for trigger overlaps (see Physics); no rigid bodies, no collision response.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// Takes part in physics: enabled, on an active live object.
		internal bool InWorld { get { return !isDestroyed && enabled && attachedTo.IsLive && attachedTo.activeInHierarchy; } }

		// Its world axis-aligned bounding box; false for a collider without a shape.
		internal virtual bool GetWorldBox(out Vector3 min, out Vector3 max) {
			min = max = new Vector3(0f, 0f, 0f);
			return false;
		}

		// The distance along the ray (unit direction) to where it enters the shape; false if it misses or starts
		// inside, as the engine's raycasts do.
		internal virtual bool Raycast(Vector3 origin, Vector3 direction, out float distance) {
			distance = 0f;
			return false;
		}
	}
}
