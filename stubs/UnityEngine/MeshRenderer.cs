// Stand-in for the Unity engine's MeshRenderer (not the engine's code): a Renderer of a static mesh.
namespace UnityEngine {
	public class MeshRenderer : Renderer {
	}
}
