// Stand-in for the Unity engine's ParticleEmitter (not the engine's code): the legacy particle emitter; only
// its switches are kept.
namespace UnityEngine {
	public class ParticleEmitter : Component {
		public bool emit { get; set; } = true;
		public bool enabled { get; set; } = true;
	}
}
