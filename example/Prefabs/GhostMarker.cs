// The ghost-marker prefab that the map scene's MarkerManager clones, one per ghost of the wave: the marker sprite,
// the grow/glow animator, the bounce and the collider that takes the taps and the radar pings.
using UnityEngine;

public static class GhostMarker {
	[Prefab("Map/GhostMarker")]
	static Object Load() {
		GameObject marker = Build.Object("GhostMarker");
		UISprite sprite = Build.Sprite("Sprite", marker, "gb_hq_ghost");
		Build.Add<MapMarkerButtonClick>(marker, "markerSprite", sprite);
		marker.AddComponent<MapMarkerAnimator>();
		marker.AddComponent<BounceScript>();
		Build.Set(marker.AddComponent<BoxCollider>(), "size", new Vector3(80f, 80f, 1f));
		return marker;
	}
}
