// Resources "Ghosts/Orb": the orb, an evader that charges and strikes from afar (it carries the lens flare GhostAI looks for).
using UnityEngine;

public static class OrbGhost {
	[Prefab("Ghosts/Orb")]
	private static Object Create() {
		return GhostPrefab.Make<GhostAI>("Orb", GhostType.Evader, GhostGender.Female, true, true, false, false);
	}
}
