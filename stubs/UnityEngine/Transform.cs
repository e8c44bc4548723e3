// Stand-in for the Unity engine's Transform (not the engine's code): position, rotation and scale relative to the
// parent, and the world pose computed from them, in the engine's conventions (left-handed, degrees,
// `Quaternion * Vector3`). Setting `parent` keeps the world pose.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPos = new Vector3(0f, 0f, 0f);
		private Quaternion localRot = Quaternion.identity;
		private Vector3 localScl = new Vector3(1f, 1f, 1f);

		internal Transform() {
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position {
			get { return parentT is null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentT is null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT is null ? value : Inverse(parentT.rotation) * value; }
		}

		// The world scale, as a product of the local scales (exact unless a rotated parent scales unevenly).
		internal Vector3 lossyScale {
			get { return parentT is null ? localScl : Multiply(parentT.lossyScale, localScl); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

		public Transform parent {
			get { return parentT; }
			set {
				if (ReferenceEquals(value, parentT)) {
					return;
				}
				for (Transform t = value; !(t is null); t = t.parentT) {
					if (ReferenceEquals(t, this)) {
						Console.Error.WriteLine("Cannot make '" + name + "' a child of its own descendant.");
						return;
					}
				}
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				Detach();
				if (!(value is null)) {
					Attach(value);
				}
				position = worldPos;
				rotation = worldRot;
				localScl = value is null ? worldScale : Divide(worldScale, value.lossyScale);
				attachedTo.Refresh(true); // its activation follows the new parent
			}
		}

		public Vector3 TransformPoint(Vector3 position) {
			Vector3 p = localPos + localRot * Multiply(localScl, position);
			return parentT is null ? p : parentT.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 position) {
			Vector3 p = parentT is null ? position : parentT.InverseTransformPoint(position);
			return Divide(Inverse(localRot) * (p - localPos), localScl);
		}

		// Turns it so that its forward points at the point, its up as near the world's up as can be.
		public void LookAt(Vector3 worldPosition) {
			Vector3 f = worldPosition - position;
			if (f.magnitude < 1e-6f) {
				return;
			}
			rotation = LookRotation(f.normalized, new Vector3(0f, 1f, 0f));
		}

		// The engine's old overload: turns it by angle degrees about the world axis through its own position.
		public void RotateAround(Vector3 axis, float angle) {
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		internal void SetLocalPose(Vector3 position, Quaternion rotation, Vector3 scale) {
			localPos = position;
			localRot = rotation;
			localScl = scale;
		}

		internal void Attach(Transform newParent) {
			parentT = newParent;
			newParent.children.Add(this);
		}

		internal void Detach() {
			if (!(parentT is null)) {
				parentT.children.Remove(this);
				parentT = null;
			}
		}

		// --- Rotation helpers ---

		internal static Quaternion Inverse(Quaternion q) {
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : q;
		}

		// The rotation whose forward is f (unit) and whose up is as near `up` as can be.
		private static Quaternion LookRotation(Vector3 f, Vector3 up) {
			Vector3 r = Vector3.Cross(up, f);
			if (r.magnitude < 1e-6f) {
				r = Vector3.Cross(Math.Abs(f.z) < 0.9f ? new Vector3(0f, 0f, 1f) : new Vector3(1f, 0f, 0f), f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			// The matrix with columns r, u, f as a quaternion.
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float k = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / k, (f.y + u.z) / k, 0.25f * k, (r.y - u.x) / k);
		}

		private static Vector3 Multiply(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		// Componentwise; a zero scale gives 0 rather than infinity.
		private static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
