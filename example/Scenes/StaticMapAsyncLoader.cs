// The scene that the map loads additively once its texture is known: MapTextureLoader puts the texture on the map
// plane, then removes itself.
using UnityEngine;

public static class StaticMapAsyncLoader {
	[Scene("StaticMapAsyncLoader")]
	static void Load() {
		Build.Object("MapTextureLoader").AddComponent<MapTextureLoader>();
	}
}
