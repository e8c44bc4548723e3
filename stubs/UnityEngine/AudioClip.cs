// Stand-in for the Unity engine's AudioClip (not the engine's code): a sound of a length; there is no sound data.
namespace UnityEngine {
	public class AudioClip : Object {
		// For the host (not Unity's API): a clip of that name and length in seconds.
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}
}
