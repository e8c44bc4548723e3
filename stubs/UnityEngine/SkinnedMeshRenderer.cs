// Stand-in for the Unity engine's SkinnedMeshRenderer (not the engine's code): a Renderer of an animated mesh.
namespace UnityEngine {
	public class SkinnedMeshRenderer : Renderer {
	}
}
