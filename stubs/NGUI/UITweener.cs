// Stand-in for NGUI's UITweener (own code written from the game's callers, not NGUI's source): the base of the
// tweens. A tween runs in Update over `duration` seconds of scaled time after `delay`, eased by `method`, in
// `style`; a Once tween that ends applies its final value, disables itself and then sends `callWhenFinished`
// (with the tween as argument) to `eventReceiver`.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method {
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut
	}

	public enum Style {
		Once,
		Loop,
		PingPong
	}

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay = 0f;
	public bool steeperCurves = false;
	public GameObject eventReceiver;
	public string callWhenFinished;

	// Rounding slack: a tween whose frames add up to its duration ends on its last frame.
	private const float EndSlack = 1e-4f;

	private bool begun;
	private float delayLeft;
	// Progress in durations since the start (after the delay), kept within one period of the style.
	private float phase;

	// Gets or adds the tween T on go and starts it again from the beginning: the timing (and the delay) restart,
	// the style goes back to Once, duration is set and the tween is enabled. method, steeperCurves, delay and the
	// finish message are kept as they were. The caller then sets from/to.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T tween = go.GetComponent<T>();
		if (tween == null) {
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween.style = Style.Once;
		tween.begun = false;
		tween.phase = 0f;
		tween.enabled = true;
		return tween;
	}

	// Used by Begin with a duration of zero or less: the target at once, and no more updates.
	protected void Finish() {
		phase = 1f;
		Apply(1f);
		enabled = false;
	}

	// Sets the tweened value for a position along the tween (0 = from, 1 = to).
	protected abstract void Apply(float position);

	void Update() {
		float delta = Time.deltaTime;
		if (!begun) {
			begun = true;
			delayLeft = delay;
		}
		if (delayLeft > 0f) {
			delayLeft -= delta;
			if (delayLeft > 0f) {
				return;
			}
			// The part of this frame after the delay ran out.
			delta = -delayLeft;
			delayLeft = 0f;
		}

		phase += duration > 0f ? delta / duration : 1f;
		if (style == Style.Once) {
			if (phase >= 1f - EndSlack) {
				phase = 1f;
				Apply(1f);
				// Disabled before the message, so that a receiver may start the tween again.
				enabled = false;
				if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) {
					eventReceiver.SendMessageUnrequired(callWhenFinished, this);
				}
				return;
			}
			Apply(Ease(phase));
		} else if (style == Style.Loop) {
			phase -= Mathf.Floor(phase);
			Apply(Ease(phase));
		} else {
			// PingPong: a phase in [0, 2), forwards through the first half and back through the second.
			phase -= 2f * Mathf.Floor(phase * 0.5f);
			Apply(Ease(phase <= 1f ? phase : 2f - phase));
		}
	}

	// The eased position for a linear progress t in [0, 1].
	private float Ease(float t) {
		const float HalfPi = Mathf.PI * 0.5f;
		const float TwoPi = Mathf.PI * 2f;
		switch (method) {
			case Method.EaseIn:
				// Sine ease-in; steeper: squared.
				t = 1f - Mathf.Cos(t * HalfPi);
				return steeperCurves ? t * t : t;
			case Method.EaseOut:
				// Sine ease-out; steeper: the mirror of the squared ease-in.
				t = Mathf.Sin(t * HalfPi);
				return steeperCurves ? 1f - (1f - t) * (1f - t) : t;
			case Method.EaseInOut:
				// Slow at both ends; steeper: each half pushed further towards its end.
				t = t - Mathf.Sin(t * TwoPi) / TwoPi;
				if (steeperCurves) {
					float u = t * 2f - 1f;
					float sign = Mathf.Sign(u);
					float rest = 1f - Mathf.Abs(u);
					t = sign * (1f - rest * rest) * 0.5f + 0.5f;
				}
				return t;
			default:
				return t;
		}
	}
}
