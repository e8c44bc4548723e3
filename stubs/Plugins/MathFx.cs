// Stand-in for the Mathfx-style interpolation helpers: Hermite eases from start to end along the smooth step
// t*t*(3-2t) of the progress value, clamped to [0, 1] (so from 1 on the result is end itself). The Quaternion
// form blends with the engine's normalized Lerp.
using UnityEngine;

public class MathFx {
	public static float Hermite(float start, float end, float value) {
		if (value >= 1f) {
			return end;
		}
		return Mathf.Lerp(start, end, SmoothStep(value));
	}

	public static Vector3 Hermite(Vector3 start, Vector3 end, float value) {
		if (value >= 1f) {
			return end;
		}
		return Vector3.Lerp(start, end, SmoothStep(value));
	}

	public static Quaternion Hermite(Quaternion start, Quaternion end, float value) {
		if (value >= 1f) {
			return end;
		}
		return Quaternion.Lerp(start, end, SmoothStep(value));
	}

	private static float SmoothStep(float value) {
		if (value <= 0f) {
			return 0f;
		}
		return value * value * (3f - 2f * value);
	}
}
