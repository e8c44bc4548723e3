// Resources "Ghosts/StayPuft": the giant boss that GhostManager spawns for the map's boss fight. It cannot be trapped:
// the beam wears it down until it is defeated. Its model root (found by name) carries the clips and the beam's targets:
// the head takes full damage, the arms little, and holding the beam on the arm that swings blocks the blow.
//
// Layout (60 ahead of the camera, facing it, so its own left is on the player's right):
//   StayPuft (Ghost): GhostStats, StayPuftBattleAI, PostBattleGhostManager (both off until Init / the results)
//     gb_chara003_stayPuft: Animation, renderer, shake (ControlPointNoise, StayPuftNoiseController)
//       Head, Body, LeftArm, RightArm (GhostCollider), HeadLightning, ArmLightning
//     Portal1: StayPuftPortalSpin
using UnityEngine;

public static class StayPuftPrefab {
	private static readonly string[] Clips = { "idle", "idle_angry", "idle_hurt", "attack_left", "attack_right",
		"react_left", "react_right", "taunt", "death", "capture", "escaped", "frantic" };
	private static readonly float[] ClipLengths = { 2f, 2f, 2f, 4f, 4f, 1.5f, 1.5f, 2f, 2f, 2f, 2f, 1f };

	[Prefab("Ghosts/StayPuft")]
	static Object Create() {
		GameObject boss = Build.Object("StayPuft", null, GOTagDefines.GHOST_TAG);
		Build.Add<GhostStats>(boss, "ghostType", GhostType.StayPuft, "gender", GhostGender.Boss, "canTrapGhost", false);
		Build.Add<PostBattleGhostManager>(boss, "captureClip", "capture", "escapedClip", "escaped", "franticClip", "frantic").enabled = false;

		GameObject model = Build.Object("gb_chara003_stayPuft", boss);
		Animation animation = model.AddComponent<Animation>();
		for (int i = 0; i < Clips.Length; i++) {
			animation.SetClipLength(Clips[i], ClipLengths[i]);
		}
		model.AddComponent<SkinnedMeshRenderer>();
		ControlPointNoise shake = Build.Add<ControlPointNoise>(model, "perlinAmplitude", new Vector3(2f, 2f, 0f));
		shake.enabled = false;
		StayPuftNoiseController noise = Build.Add<StayPuftNoiseController>(model, "noise", shake);

		GameObject head = Part("Head", model, new Vector3(0f, 25f, 0f), new Vector3(16f, 16f, 16f));
		GameObject body = Part("Body", model, Vector3.zero, new Vector3(30f, 34f, 30f));
		GameObject leftArm = Part("LeftArm", model, new Vector3(-28f, 0f, 0f), new Vector3(20f, 34f, 16f));
		GameObject rightArm = Part("RightArm", model, new Vector3(28f, 0f, 0f), new Vector3(20f, 34f, 16f));

		StayPuftBattleAI ai = Build.Add<StayPuftBattleAI>(boss, "capsuleLightningHead", Build.Object("HeadLightning", head),
			"capsuleLightningArm", Build.Object("ArmLightning", model), "noiseController", noise,
			"highDamageAreas", new System.Collections.Generic.List<GameObject> { head, body },
			"lowDamageAreas", new System.Collections.Generic.List<GameObject> { leftArm, rightArm },
			"leftAttackColliders", new System.Collections.Generic.List<GameObject> { leftArm },
			"rightAttackColliders", new System.Collections.Generic.List<GameObject> { rightArm });
		ai.enabled = false;
		Build.Set(ai.AnimManager, "leftArmAttackClips", new object[] { "attack_left" }, "rightArmAttackClips", new object[] { "attack_right" },
			"leftArmReactionClips", new object[] { "react_left" }, "rightArmReactionClips", new object[] { "react_right" },
			"deathAnimationClips", new object[] { "death" }, "tauntAnimationClips", new object[] { "taunt" },
			"idleHurtSadClips", new object[] { "idle_hurt" }, "idleAngryClips", new object[] { "idle_angry" });

		Build.Object("Portal1", boss).AddComponent<StayPuftPortalSpin>();
		// Placed last, as a new child keeps its world place.
		boss.transform.position = new Vector3(0f, 0f, 60f);
		return boss;
	}

	// A part of the body the beam can hit.
	private static GameObject Part(string name, GameObject model, Vector3 localPosition, Vector3 size) {
		GameObject part = Build.At(name, model, localPosition, GOTagDefines.GHOST_COLLIDER_TAG);
		Build.Add<BoxCollider>(part, "size", size);
		return part;
	}
}
