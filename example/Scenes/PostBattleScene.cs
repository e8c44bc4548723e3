// The results after a battle (PostBattleScene). The ghost and BattleResultData come over from the battle; the
// foreground slides in and, once in place, calls RootPostBattle.PostBattleReady (its tween's finish message), which
// shows the outcome, pays the win and enables the way back to the map.
//
// Layout:
//   Main Camera (MainCamera): MainCameraChargeOffset, GhostRenderParentPostBattle (its plane's renderer)
//   PostBattleAudioManager (its sounds)
//   RootPostBattle
//     Foreground (off until RootPostBattle starts; slides in): the busted/escaped titles and vignette, Buttons
//       (hidden while the level-up UI shows: ContainButton with its tube, lights and vault doors, HeadquartersButton),
//       GetCashAnimator
//     TopStats (a win's title and the wallet), TwitterButton (after the payout): off until the outcome shows them
using System.Collections.Generic;
using UnityEngine;

public static class PostBattleScene {
	[Scene("PostBattleScene")]
	static void Load() {
		GameObject camera = Build.Object("Main Camera", null, GOTagDefines.MAIN_CAMERA_TAG);
		camera.AddComponent<Camera>();
		Build.At("MainCameraChargeOffset", camera, new Vector3(0f, 0f, 2f), GOTagDefines.MAIN_CAMERA_CHARGE_OFFSET);
		GameObject render = Build.At("GhostRenderParentPostBattle", camera, new Vector3(0f, 0f, 20f), GOTagDefines.GHOST_RENDER_PARENT_POST_BATTLE);
		render.AddComponent<GhostRenderParentPostBattle>();
		Build.Object("GhostPlane", render).AddComponent<MeshRenderer>();
		// The music, the result's sting, the doors and the voice of an escaped ghost (in each of GhostManager's voices).
		List<string> sounds = new List<string> { AudioManager.POST_BATTLE_MUSIC, AudioManager.POST_BATTLE_WIN, AudioManager.POST_BATTLE_LOSE,
			AudioManager.DOOR_CLOSE };
		foreach (string voice in PreloadScene.Voices) {
			for (int i = 1; i <= 4; i++) {
				sounds.AddRange(new[] { AudioManager.GHOST_LAUGH + i + voice, AudioManager.GHOST_SHRIEK + i + voice });
			}
		}
		BattleScene.Sounds(Build.Object("PostBattleAudioManager", null, GOTagDefines.POST_BATTLE_AUDIO_MANAGER), sounds, 1);

		GameObject root = Build.Object("RootPostBattle");
		RootPostBattle script = root.AddComponent<RootPostBattle>();
		GameObject foreground = Build.At("Foreground", root, new Vector3(0f, -800f, 0f));
		Build.Add<TweenPosition>(foreground, "from", new Vector3(0f, -800f, 0f), "to", Vector3.zero, "duration", 1f,
			"method", UITweener.Method.EaseOut, "eventReceiver", root, "callWhenFinished", "PostBattleReady");

		GameObject topStats = Build.Object("TopStats", root);
		Build.Label("Title", topStats, "GHOST BUSTED!");
		Build.Label("Cash", topStats).gameObject.AddComponent<CashLabel>();
		Build.Label("Bucks", topStats).gameObject.AddComponent<BucksLabel>();
		topStats.active = false;

		GameObject buttons = Build.Object("Buttons", foreground);
		GameObject contain = Build.Button("ContainButton", buttons, "CONTAIN");
		Build.Add<ContainButton>(contain, "leftDoor", Door("LeftDoor", contain, -240f), "rightDoor", Door("RightDoor", contain, 240f),
			"redContainSprite", Build.Sprite("RedContain", contain, "gb_post_redcontain"), "redLightSprite", Build.Sprite("RedLight", contain, "gb_post_redlight"),
			"tubeOverlay", Build.Sprite("TubeOverlay", contain, "gb_post_tube"), "enableOnClick", Build.Object("TouchBlocker", contain).AddComponent<BoxCollider>());
		GameObject headquarters = Build.Button("HeadquartersButton", buttons, "HEADQUARTERS");
		headquarters.AddComponent<HeadquartersButton>();

		GameObject twitter = Build.Button("TwitterButton", root, "TWEET");
		Build.Add<UISprite>(twitter, "spriteName", "gb_post_twitter", "mColor", Color.clear);
		twitter.AddComponent<TwitterButton>();
		twitter.active = false;

		GetCashAnimator cash = CashAnimator(foreground, new Vector3(1000f, 0f, 0f));

		Build.Set(script, "postbattleForegroundUI", foreground,
			"ghostBustedLabel", Build.Sprite("GhostBustedLabel", foreground, "gb_post_busted"),
			"ghostEscapedLabel", Build.Sprite("GhostEscapedLabel", foreground, "gb_post_escaped"),
			"ghostEscapedVignete", Build.Sprite("EscapedVignette", foreground, "gb_post_vignette"),
			"buttonContain", contain, "buttonHeadQuarters", headquarters,
			"cashAnimator", cash, "twitterButton", twitter, "hideWhenLeveling", buttons, "topStats", topStats);
		foreground.active = false;
	}

	// The animator that pays out cash (its title, amount, icon and landing effects), moved into place once its parts
	// are made; the level-up UI has one too.
	public static GetCashAnimator CashAnimator(GameObject parent, Vector3 localPosition) {
		GameObject cash = Build.Object("GetCashAnimator", parent);
		GameObject effects = Build.Object("LandingEffects", cash);
		effects.AddComponent<ParticleSystem>();
		GetCashAnimator animator = Build.Add<GetCashAnimator>(cash, "titleLabel", Build.Label("Title", cash), "amountLabel", Build.Label("Amount", cash),
			"iconSprite", Build.Sprite("Icon", cash), "landingEffects", effects);
		cash.transform.localPosition = localPosition;
		return animator;
	}

	// A vault door, open at the side until the contain button closes it over the tube.
	static VaultDoorAnimation Door(string name, GameObject parent, float x) {
		UISprite door = Build.Sprite(name, parent, "gb_post_vaultdoor");
		door.enabled = false;
		door.transform.localPosition = new Vector3(x, 0f, 0f);
		return Build.Add<VaultDoorAnimation>(door.gameObject, "endPosition", new Vector3(x / 2f, 0f, 0f));
	}
}
