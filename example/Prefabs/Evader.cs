// Resources "Ghosts/Evader": an evader that charges and strikes from afar.
using UnityEngine;

public static class EvaderGhost {
	[Prefab("Ghosts/Evader")]
	private static Object Create() {
		return GhostPrefab.Make<GhostAI>("Evader", GhostType.Evader, GhostGender.Female, true, true, false, false);
	}
}
