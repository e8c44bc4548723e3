// Resources "Ghosts/Teleporter": a teleporter that jumps through portals between charges and ranged strikes.
using UnityEngine;

public static class TeleporterGhost {
	[Prefab("Ghosts/Teleporter")]
	private static Object Create() {
		return GhostPrefab.Make<GhostAI>("Teleporter", GhostType.Teleporter, GhostGender.Male, true, true, false, false, true);
	}
}
