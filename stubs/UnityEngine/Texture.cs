// Stand-in for the Unity engine's Texture (not the engine's code): an image of a size in pixels, never drawn.
namespace UnityEngine {
	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
