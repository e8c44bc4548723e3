// Stand-in for NGUI's TweenPosition (own code written from the game's callers, not NGUI's source): tweens the
// transform's localPosition.
using UnityEngine;

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float position) {
		transform.localPosition = from * (1f - position) + to * position;
	}

	// Moves go from its current local position to `pos` over `duration` seconds (at once when duration <= 0).
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		if (duration <= 0f) {
			tween.Finish();
		}
		return tween;
	}
}
