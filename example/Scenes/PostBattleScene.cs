// The results after a battle (PostBattleScene). The ghost and BattleResultData come over from the battle; the
// foreground slides in and, once in place, calls RootPostBattle.PostBattleReady (its tween's finish message), which
// shows the outcome, pays the win and enables the way back to the map.
//
// Layout:
//   Main Camera (MainCamera): MainCameraChargeOffset, GhostRenderParentPostBattle (its plane's renderer)
//   PostBattleAudioManager
//   RootPostBattle
//     Foreground (off until RootPostBattle starts; slides in): the busted/escaped titles and vignette, Buttons
//       (hidden while the level-up UI shows: ContainButton with its tube, lights and vault doors, HeadquartersButton),
//       GetCashAnimator
//     TopStats (a win's title and the wallet), TwitterButton (after the payout): off until the outcome shows them
using UnityEngine;

public static class PostBattleScene {
	[Scene("PostBattleScene")]
	static void Load() {
		GameObject camera = Build.Object("Main Camera", null, GOTagDefines.MAIN_CAMERA_TAG);
		camera.AddComponent<Camera>();
		At("MainCameraChargeOffset", camera, new Vector3(0f, 0f, 2f), GOTagDefines.MAIN_CAMERA_CHARGE_OFFSET);
		GameObject render = At("GhostRenderParentPostBattle", camera, new Vector3(0f, 0f, 20f), GOTagDefines.GHOST_RENDER_PARENT_POST_BATTLE);
		render.AddComponent<GhostRenderParentPostBattle>();
		Build.Object("GhostPlane", render).AddComponent<MeshRenderer>();
		Build.Object("PostBattleAudioManager", null, GOTagDefines.POST_BATTLE_AUDIO_MANAGER).AddComponent<AudioManager>();

		GameObject root = Build.Object("RootPostBattle");
		RootPostBattle script = root.AddComponent<RootPostBattle>();
		GameObject foreground = Build.Object("Foreground", root);
		foreground.transform.localPosition = new Vector3(0f, -800f, 0f);
		Build.Add<TweenPosition>(foreground, "from", new Vector3(0f, -800f, 0f), "to", Vector3.zero, "duration", 1f,
			"method", UITweener.Method.EaseOut, "eventReceiver", root, "callWhenFinished", "PostBattleReady");

		GameObject topStats = Build.Object("TopStats", root);
		Label("Title", topStats, "GHOST BUSTED!");
		Label("Cash", topStats, "").gameObject.AddComponent<CashLabel>();
		Label("Bucks", topStats, "").gameObject.AddComponent<BucksLabel>();
		topStats.active = false;

		GameObject buttons = Build.Object("Buttons", foreground);
		GameObject contain = Button("ContainButton", buttons, "CONTAIN");
		Build.Add<ContainButton>(contain, "leftDoor", Door("LeftDoor", contain, -240f), "rightDoor", Door("RightDoor", contain, 240f),
			"redContainSprite", Sprite("RedContain", contain, "gb_post_redcontain"), "redLightSprite", Sprite("RedLight", contain, "gb_post_redlight"),
			"tubeOverlay", Sprite("TubeOverlay", contain, "gb_post_tube"), "enableOnClick", Build.Object("TouchBlocker", contain).AddComponent<BoxCollider>());
		GameObject headquarters = Button("HeadquartersButton", buttons, "HEADQUARTERS");
		headquarters.AddComponent<HeadquartersButton>();

		GameObject twitter = Button("TwitterButton", root, "TWEET");
		Build.Add<UISprite>(twitter, "spriteName", "gb_post_twitter", "mColor", Color.clear);
		twitter.AddComponent<TwitterButton>();
		twitter.active = false;

		GameObject cash = Build.Object("GetCashAnimator", foreground);
		GameObject effects = Build.Object("LandingEffects", cash);
		effects.AddComponent<ParticleSystem>();
		Build.Add<GetCashAnimator>(cash, "titleLabel", Label("Title", cash, ""), "amountLabel", Label("Amount", cash, ""),
			"iconSprite", Sprite("Icon", cash, ""), "landingEffects", effects);
		cash.transform.localPosition = new Vector3(1000f, 0f, 0f);

		Build.Set(script, "postbattleForegroundUI", foreground,
			"ghostBustedLabel", Sprite("GhostBustedLabel", foreground, "gb_post_busted"),
			"ghostEscapedLabel", Sprite("GhostEscapedLabel", foreground, "gb_post_escaped"),
			"ghostEscapedVignete", Sprite("EscapedVignette", foreground, "gb_post_vignette"),
			"buttonContain", contain, "buttonHeadQuarters", headquarters,
			"cashAnimator", cash.GetComponent<GetCashAnimator>(), "twitterButton", twitter, "hideWhenLeveling", buttons, "topStats", topStats);
		foreground.active = false;
	}

	static GameObject At(string name, GameObject parent, Vector3 localPosition, string tag) {
		GameObject go = Build.Object(name, parent, tag);
		go.transform.localPosition = localPosition;
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text) {
		return Build.Add<UILabel>(Build.Object(name, parent), "text", text);
	}

	static UISprite Sprite(string name, GameObject parent, string spriteName) {
		return Build.Add<UISprite>(Build.Object(name, parent), "spriteName", spriteName);
	}

	// A button NGUI can touch, with its caption.
	static GameObject Button(string name, GameObject parent, string caption) {
		GameObject button = Build.Object(name, parent);
		button.AddComponent<BoxCollider>();
		Label("Label", button, caption);
		return button;
	}

	// A vault door, open at the side until the contain button closes it over the tube.
	static VaultDoorAnimation Door(string name, GameObject parent, float x) {
		UISprite door = Sprite(name, parent, "gb_post_vaultdoor");
		door.enabled = false;
		door.transform.localPosition = new Vector3(x, 0f, 0f);
		return Build.Add<VaultDoorAnimation>(door.gameObject, "endPosition", new Vector3(x / 2f, 0f, 0f));
	}
}
