// Stand-in for NGUI's TweenScale (own code written from the game's callers, not NGUI's source): tweens the
// transform's localScale.
using UnityEngine;

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float position) {
		transform.localScale = from * (1f - position) + to * position;
	}

	// Scales go from its current local scale to `scale` over `duration` seconds (at once when duration <= 0).
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		if (duration <= 0f) {
			tween.Finish();
		}
		return tween;
	}
}
