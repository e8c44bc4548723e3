// Stand-in for the Unity engine's AnimationState (not the engine's code): one clip of an Animation and where it
// is in its play, computed from engine time (Time.time). A Loop clip plays until stopped; others end after
// length / speed, and their time then goes back to 0.
namespace UnityEngine {
	public class AnimationState {
		private readonly Animation owner;
		private float clipSpeed = 1f;
		private bool started;    // played and not stopped (it may have run to its end since)
		private float baseTime;  // clip time when startTime was taken
		private float startTime; // Time.time of the last (re)start or speed change

		internal AnimationState(Animation owner, string name, float length, WrapMode wrapMode) {
			this.owner = owner;
			this.name = name;
			this.length = length;
			this.wrapMode = wrapMode;
		}

		internal string name { get; }
		public float length { get; internal set; }
		public WrapMode wrapMode { get; set; }

		public float speed {
			get { return clipSpeed; }
			set {
				owner.Advance();
				baseTime = Elapsed;
				startTime = Time.time;
				clipSpeed = value;
			}
		}

		// Clip time over length: grows past 1 on a looping clip.
		public float normalizedTime {
			get {
				owner.Advance();
				return Running && length > 0f ? Elapsed / length : 0f;
			}
		}

		internal bool IsPlaying {
			get {
				owner.Advance();
				return Running;
			}
		}

		// Played and not yet at its end (the owner's queue not considered).
		internal bool Running { get { return started && Time.time < EndTime; } }

		internal bool Started { get { return started; } }

		// Time.time at which the clip ends (never for a looping or halted clip).
		internal float EndTime {
			get {
				if (wrapMode == WrapMode.Loop || clipSpeed <= 0f) {
					return float.PositiveInfinity;
				}
				return startTime + (length - baseTime) / clipSpeed;
			}
		}

		private float Elapsed {
			get { return started ? baseTime + (Time.time - startTime) * clipSpeed : 0f; }
		}

		internal void Play(float at) {
			started = true;
			baseTime = 0f;
			startTime = at;
		}

		internal void Stop() { started = false; }
	}
}
