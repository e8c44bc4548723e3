// Stand-in for the Unity engine's Mathf (not the engine's code): float maths as the engine gives it.
using System;

namespace UnityEngine {
	public struct Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
		internal static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Floor(float f) { return (float)Math.Floor(f); }

		// t is clamped to [0, 1].
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }

		// 1 for zero and positive values, -1 for negative ones (the engine never returns 0).
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		// Halves go to the even neighbour, as in the engine (System.Math.Round).
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}
}
