// Resources "Portal": the portal a teleporting ghost opens (GhostStats' portalPrefabName); MainScene keeps one
// hidden under itself and shows it where the ghost is.
using UnityEngine;

public static class Portal {
	[Prefab("Portal")]
	private static Object Create() {
		GameObject portal = Build.Object("Portal");
		portal.AddComponent<MeshRenderer>();
		return portal;
	}
}
