// Stand-in for the Unity engine's Quaternion (not the engine's code): rotations in the engine's conventions
// (left-handed, degrees; Euler applies Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		internal Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles {
			get {
				// Rotation matrix entries needed to undo R = Ry * Rx * Rz.
				float m00 = 1f - 2f * (y * y + z * z), m02 = 2f * (x * z + w * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z), m12 = 2f * (y * z - w * x);
				float m20 = 2f * (x * z - w * y), m22 = 1f - 2f * (x * x + y * y);
				double ex, ey, ez;
				if (Math.Abs(m12) < 0.999999f) {
					ex = Math.Asin(-m12);
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				} else {
					// Gimbal lock: X is +-90, so only Y + Z is defined; Z is taken as 0.
					ex = m12 < 0f ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set { this = Euler(value); }
		}

		private static float Wrap(double radians) {
			float deg = (float)(radians * (180.0 / Math.PI)) % 360f;
			if (deg < 0f) {
				deg += 360f;
			}
			return deg >= 360f ? 0f : deg + 0f; // + 0f turns -0 into 0
		}

		public static Quaternion Euler(Vector3 euler) {
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

		internal static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		private static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		private static Quaternion Normalize(Quaternion q) {
			float n = (float)Math.Sqrt(Dot(q, q));
			return n > 0f ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : identity;
		}

		// Angle in degrees between two rotations.
		public static float Angle(Quaternion a, Quaternion b) {
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return dot > 1f - 1e-6f ? 0f : (float)(Math.Acos(dot) * 2.0 * (180.0 / Math.PI));
		}

		// Normalised linear interpolation along the shorter way; t is clamped to [0, 1].
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float sign = Dot(a, b) < 0f ? -1f : 1f;
			return Normalize(new Quaternion(
				a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t,
				a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t));
		}

		// Applies rhs first, then lhs.
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) {
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		// Rotates the point.
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
