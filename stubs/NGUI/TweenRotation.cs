// Stand-in for NGUI's TweenRotation (own code written from the game's callers, not NGUI's source): tweens the
// transform's localRotation between two sets of Euler angles (degrees).
using UnityEngine;

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float position) {
		transform.localRotation = Quaternion.Lerp(Quaternion.Euler(from), Quaternion.Euler(to), position);
	}

	// Turns go from its current local rotation to `rot` over `duration` seconds (at once when duration <= 0).
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) {
		TweenRotation tween = Begin<TweenRotation>(go, duration);
		tween.from = go.transform.localRotation.eulerAngles;
		tween.to = rot.eulerAngles;
		if (duration <= 0f) {
			tween.Finish();
		}
		return tween;
	}
}
