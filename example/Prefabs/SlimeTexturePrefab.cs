// Resources "BattleFX/SlimeTexturePrefab": the slime splatter over the camera after a ghost's hit
// (AttackSpriteAnimManager plays its "idle" clip and fades its skinned meshes).
using UnityEngine;

public static class SlimeTexturePrefab {
	[Prefab("BattleFX/SlimeTexturePrefab")]
	private static Object Create() {
		GameObject slime = Build.Object("SlimeTexturePrefab");
		slime.AddComponent<Animation>().SetClipLength("idle", 1.5f);
		slime.AddComponent<SkinnedMeshRenderer>();
		return slime;
	}
}
