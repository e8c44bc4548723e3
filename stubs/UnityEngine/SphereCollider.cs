// Stand-in for the Unity engine's SphereCollider (not the engine's code): a sphere of `radius` around `center`
// (local space), its world radius scaled by the object's largest scale, as in the engine.
using System;

namespace UnityEngine {
	public class SphereCollider : Collider {
		public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);
		public float radius { get; set; } = 0.5f;

		private float WorldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return Math.Abs(radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool GetWorldBox(out Vector3 min, out Vector3 max) {
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			min = c - new Vector3(r, r, r);
			max = c + new Vector3(r, r, r);
			return true;
		}

		internal override bool Raycast(Vector3 origin, Vector3 direction, out float distance) {
			distance = 0f;
			Vector3 toCentre = transform.TransformPoint(center) - origin;
			float r = WorldRadius;
			float along = Vector3.Dot(toCentre, direction);
			float distanceSquared = Vector3.Dot(toCentre, toCentre);
			float offSquared = distanceSquared - along * along;
			if (distanceSquared <= r * r || offSquared > r * r) {
				return false;
			}
			float enter = along - (float)Math.Sqrt(r * r - offSquared);
			if (enter < 0f) {
				return false;
			}
			distance = enter;
			return true;
		}
	}
}
