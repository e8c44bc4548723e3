// Stand-in for the Unity engine's LensFlare (not the engine's code): a flare that is never drawn.
namespace UnityEngine {
	public class LensFlare : Behaviour {
		public float brightness { get; set; } = 1f;
	}
}
