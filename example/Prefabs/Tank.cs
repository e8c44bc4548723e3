// Resources "Ghosts/Tank": a tank that closes in for melee blows and throws projectiles.
using UnityEngine;

public static class TankGhost {
	[Prefab("Ghosts/Tank")]
	private static Object Create() {
		return GhostPrefab.Make<GhostAI>("Tank", GhostType.Tank, GhostGender.Male, false, false, true, true);
	}
}
