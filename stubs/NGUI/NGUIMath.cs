// Stand-in for NGUI's NGUIMath (own code written from the game's callers, not NGUI's source): maths helpers.
using System;
using UnityEngine;

public static class NGUIMath {
	// The fraction of the way to `to` that a spring of this strength covers in deltaTime seconds: each millisecond
	// (up to one second) it covers strength / 1000 of what is left, so the result does not depend on the frame rate.
	private static float SpringFraction(float strength, float deltaTime) {
		float ms = Mathf.Clamp(deltaTime, 0f, 1f) * 1000f;
		float keep = Mathf.Clamp(1f - strength * 0.001f, 0f, 1f);
		return 1f - (float)Math.Pow(keep, ms);
	}

	public static float SpringLerp(float from, float to, float strength, float deltaTime) {
		return Mathf.Lerp(from, to, SpringFraction(strength, deltaTime));
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) {
		return Vector3.Lerp(from, to, SpringFraction(strength, deltaTime));
	}

	public static Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime) {
		return Quaternion.Lerp(from, to, SpringFraction(strength, deltaTime));
	}
}
