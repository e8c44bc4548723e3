// Stand-in for NGUI's TweenColor (own code written from the game's callers, not NGUI's source): tweens the colour
// of the UIWidget on its object (or, failing that, below it), else the colour of its renderer's material.
using UnityEngine;

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	private UIWidget widget;

	// The colour being tweened (white when there is nothing to colour).
	private Color current {
		get {
			UIWidget w = Widget();
			if (w != null) {
				return w.color;
			}
			Renderer r = renderer;
			return r != null ? r.material.color : Color.white;
		}
		set {
			UIWidget w = Widget();
			if (w != null) {
				w.color = value;
				return;
			}
			Renderer r = renderer;
			if (r != null) {
				r.material.color = value;
			}
		}
	}

	private UIWidget Widget() {
		if (widget == null) {
			widget = GetComponent<UIWidget>();
			if (widget == null) {
				widget = GetComponentInChildren<UIWidget>();
			}
		}
		return widget;
	}

	protected override void Apply(float position) {
		current = new Color(
			from.r + (to.r - from.r) * position,
			from.g + (to.g - from.g) * position,
			from.b + (to.b - from.b) * position,
			from.a + (to.a - from.a) * position);
	}

	// Tweens go's colour from its current value to `color` over `duration` seconds (at once when duration <= 0).
	public static TweenColor Begin(GameObject go, float duration, Color color) {
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = tween.current;
		tween.to = color;
		if (duration <= 0f) {
			tween.Finish();
		}
		return tween;
	}
}
