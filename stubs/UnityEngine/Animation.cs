// Stand-in for the Unity engine's Animation (not the engine's code): clips by name, played in engine time
// (Time.time). The art is missing, so every name is a clip: asked for the first time, it is made with the
// placeholder length of 1 s, unless the host gave its length first. There is no blending: a cross-fade switches
// at once.
//
// Host API (not Unity's): SetClipLength(string name, float length) gives a clip its length in seconds.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Animation : Behaviour, IEnumerable {
		private const float PlaceholderLength = 1f;
		private readonly List<AnimationState> states = new List<AnimationState>();
		private readonly List<string> queued = new List<string>();

		public AnimationState this[string name] {
			get {
				AnimationState state = Find(name);
				if (state == null) {
					state = new AnimationState(this, name, PlaceholderLength, WrapMode.Default);
					states.Add(state);
				}
				return state;
			}
		}

		public void SetClipLength(string name, float length) { this[name].length = length; }

		public bool IsPlaying(string name) {
			AnimationState state = Find(name);
			return state != null && state.IsPlaying;
		}

		// Stops the other clips (and drops the queued ones); a clip that is already playing goes on from where it is.
		public bool Play(string animation) {
			AnimationState target = this[animation];
			Advance();
			queued.Clear();
			foreach (AnimationState state in states) {
				if (state != target) {
					state.Stop();
				}
			}
			if (!target.Running) {
				target.Play(Time.time);
			}
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		// The clip starts when every clip playing now (and every one queued before it) has ended.
		public AnimationState CrossFadeQueued(string animation) {
			queued.Add(animation);
			Advance();
			return this[animation];
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		// Starts the queued clips whose turn has come, each at the time the clips before it ended.
		internal void Advance() {
			while (queued.Count > 0) {
				float end = float.NegativeInfinity;
				foreach (AnimationState state in states) {
					if (state.Started && state.EndTime > end) {
						end = state.EndTime;
					}
				}
				if (end > Time.time) {
					return;
				}
				AnimationState next = this[queued[0]];
				queued.RemoveAt(0);
				foreach (AnimationState state in states) {
					state.Stop();
				}
				next.Play(float.IsNegativeInfinity(end) ? Time.time : end);
			}
		}

		private AnimationState Find(string name) { return states.Find(s => s.name == name); }
	}
}
