// The shape every battle ghost prefab shares (Resources "Ghosts/<name>", loaded by GhostManager): the root
// tagged Ghost with GhostStats, the ghost AI (disabled until RootBattleScript's Init) and PostBattleGhostManager
// (disabled), the DirectionControl root with the animated model under it, the hit collider tagged GhostCollider,
// the capsule lightning and, for a ghost that throws, its projectile.
using UnityEngine;

public static class GhostPrefab {
	// The ghost's clips; intro and react set how long the intro lasts.
	private static readonly string[] Clips = { "intro", "react", "idle", "stationary", "hit", "charge", "ranged",
		"melee", "throw", "docile", "trap", "capture", "escaped", "frantic" };
	private static readonly float[] ClipLengths = { 5f, 2f, 2f, 2f, 1f, 1f, 2f, 1.5f, 1.5f, 2f, 1f, 2f, 2f, 1f };

	// attacks: which of charge, ranged, melee and projectile the ghost uses.
	public static GameObject Make<TAI>(string name, GhostType type, GhostGender gender, bool charge, bool ranged,
		bool melee, bool projectile, bool portals = false) where TAI : GhostAI {
		GameObject ghost = Build.Object(name, null, GOTagDefines.GHOST_TAG);
		GhostStats stats = Build.Add<GhostStats>(ghost, "ghostType", type, "gender", gender);
		Build.Set(stats.AttacksConfig, "chargeAttack", charge, "rangedAttack", ranged, "meleeAttack", melee, "projectileAttack", projectile);
		Build.Set(stats.PortallingConfig, "hasPortalBehavior", portals);
		// The ghost waits above the trap, in the battle world (Main Scene), and grows a little as the camera zooms.
		Build.Set(stats.TrappingStats, "trapPoint", new Vector3(0f, 15f, 45f), "zoomedInTrapScale", new Vector3(1.5f, 1.5f, 1.5f));

		TAI ai = Build.Add<TAI>(ghost, "animClipGameObjectName", name + "_model");
		ai.enabled = false;
		Build.Set(ai.AnimManager, "introClip", "intro", "introReactClips", new object[] { "react" },
			"animClipIdleStationary", "stationary", "hitClips", new object[] { "hit" }, "chargeAttackClips", new object[] { "charge" },
			"rangeAttackClips", new object[] { "ranged" }, "meleeAttackClips", new object[] { "melee" },
			"projectileAttackClips", new object[] { "throw" }, "docileClip", "docile", "trapClip", "trap");
		Build.Add<PostBattleGhostManager>(ghost, "captureClip", "capture", "escapedClip", "escaped", "franticClip", "frantic").enabled = false;

		GameObject model = Build.Object(name + "_model", Build.Object(GOTagDefines.LOCAL_GHOST_ROOT, ghost));
		Animation animation = model.AddComponent<Animation>();
		for (int i = 0; i < Clips.Length; i++) {
			animation.SetClipLength(Clips[i], ClipLengths[i]);
		}
		model.AddComponent<SkinnedMeshRenderer>();
		if (name == GhostNameEnum.Orb.ToString()) {
			model.AddComponent<LensFlare>();
		}
		Build.Add<BoxCollider>(Build.Object("GhostCollider", ghost, GOTagDefines.GHOST_COLLIDER_TAG), "size", new Vector3(20f, 20f, 20f));
		Build.Object(GONameDefines.CAPSULE_LIGHT_NAME, ghost);
		if (projectile) {
			GameObject thrown = Build.Object("Projectile", ghost);
			ProjectileMotion motion = Build.Add<ProjectileMotion>(thrown, "gameObjectToEnableOnImpact", Build.Object("Splat", thrown));
			Build.Add<DisableComponentOnPause>(thrown, "componentToDisable", motion);
		}
		// 40 ahead of the camera; placed last, as a new child keeps its world place.
		ghost.transform.position = new Vector3(0f, 0f, 40f);
		return ghost;
	}
}
