// Stand-in for the Unity engine's BlendWeights (not the engine's code): how many bones may affect a skinned vertex.
namespace UnityEngine {
	public enum BlendWeights {
		OneBone = 1
	}
}
