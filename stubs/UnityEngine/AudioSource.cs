// Stand-in for the Unity engine's AudioSource (not the engine's code): nothing is heard; it plays in engine time
// (Time.time) from Play until the end of its clip, a 1 s placeholder.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		private const float SampleRate = 44100f;
		private AudioClip audioClip;
		private bool playing;
		private float startTime;

		public AudioClip clip {
			get {
				if (audioClip is null) {
					audioClip = new AudioClip(gameObject.name, 1f);
				}
				return audioClip;
			}
		}

		public bool mute { get; set; }

		// True from Play (its delay included) until the clip's length has passed.
		public bool isPlaying {
			get { return playing && clip != null && Time.time < startTime + clip.length; }
		}

		public void Play() { Play(0); }

		// The delay is counted in samples at 44100 Hz.
		public void Play(ulong delay) {
			playing = true;
			startTime = Time.time + delay / SampleRate;
		}

		public void Stop() { playing = false; }
	}
}
