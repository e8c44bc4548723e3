using UnityEngine;

/// <summary>
/// Points on Bezier curves.
/// </summary>
public class BezierMotion {
	
	/// <summary>
	/// Despite the name, the cubic curve through the four control points: p0 at t = 0, p3 at t = 1.
	/// </summary>
	public static Vector3 PointOnQuadraticCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) {
		float u = 1.0f - t;
		return (u * u * u) * p0 + (3.0f * u * u * t) * p1 + (3.0f * u * t * t) * p2 + (t * t * t) * p3;
	}
}
