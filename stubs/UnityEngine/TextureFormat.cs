// Stand-in for the Unity engine's TextureFormat (not the engine's code): pixel formats of textures.
namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3
	}
}
