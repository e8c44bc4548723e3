// Stand-in for the Unity engine's BoxCollider (not the engine's code): a box of `size` around `center`, both in the
// object's local space, so it moves, turns and scales with the object.
using System;

namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		internal override bool GetWorldBox(out Vector3 min, out Vector3 max) {
			min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			max = -min;
			Vector3 half = size / 2f;
			for (int corner = 0; corner < 8; corner++) {
				Vector3 local = center + new Vector3((corner & 1) == 0 ? -half.x : half.x,
					(corner & 2) == 0 ? -half.y : half.y, (corner & 4) == 0 ? -half.z : half.z);
				Vector3 p = transform.TransformPoint(local);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return true;
		}

		// The ray is taken into the box's local space, where the box is axis-aligned; the ray's parameter is the
		// same in both spaces, so it is the world distance.
		internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance) {
			distance = 0f;
			Vector3 o = transform.InverseTransformPoint(origin);
			Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
			Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2f;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			if (!Slab(o.x, d.x, center.x - half.x, center.x + half.x, ref enter, ref exit)
				|| !Slab(o.y, d.y, center.y - half.y, center.y + half.y, ref enter, ref exit)
				|| !Slab(o.z, d.z, center.z - half.z, center.z + half.z, ref enter, ref exit)) {
				return false;
			}
			if (enter > exit || enter < 0f) {
				return false;
			}
			distance = enter;
			return true;
		}

		// Narrows [enter, exit] to where the ray is between lo and hi on one axis; false if it never is.
		private static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit) {
			if (Math.Abs(d) < 1e-12f) {
				return o >= lo && o <= hi;
			}
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return true;
		}
	}
}
