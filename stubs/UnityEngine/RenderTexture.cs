// Stand-in for the Unity engine's RenderTexture (not the engine's code): a texture a camera would render into.
namespace UnityEngine {
	public class RenderTexture : Texture {
	}
}
