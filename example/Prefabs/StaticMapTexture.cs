// The map image bundled for offline play (Resources "Textures/staticmap"): a blank placeholder of the size
// of a downloaded static map.
using UnityEngine;

public static class StaticMapTexture {
	[Prefab("Textures/staticmap")]
	static Object Load() {
		return new Texture2D(640, 640, TextureFormat.RGB24, false);
	}
}
