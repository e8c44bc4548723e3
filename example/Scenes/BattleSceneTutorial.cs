// The tutorial battle (BattleSceneTutorial), a new player's first start: the battle objects of BattleScene with the
// tutorial's root, lock-on and gun scripts, the tutorial ghost already in place (no GhostManager spawns it), the two
// "find the ghost" popups over a dimming background, the phone that turns towards the ghost with its arrows, and the
// battle's result data (no map comes before it).
//
// Layout, beyond BattleScene's:
//   RootBattle/UI: TutorialBackground (taps close the popup), FindGhostPopup1, FindGhostPopup2 (each its text and a
//     blinking arrow), PhoneArrows (Up, Down, Right, Left)
//   Main Camera: TutorialPhone (turns to the ghost)
//   TutorialGhost (Ghost): the tutorial ghost, 40 ahead
//   BattleResultData
using UnityEngine;

public static class BattleSceneTutorial {
	[Scene("BattleSceneTutorial")]
	static void Load() {
		BattleScene.Parts parts = BattleScene.Shared<TutorialRootBattleScript, TutorialLockOnManager, TutorialGunBeamManager>();
		GhostPrefab.Make<TutorialGhostAI>("TutorialGhost", GhostType.Teleporter, GhostGender.Male, false, true, false, false);
		// The ghost flies off to about 80 away: the view's reach for finding it goes that far.
		Build.Set(parts.Calibration.GetComponent<BoxCollider>(), "center", new Vector3(0f, 0f, 50f), "size", new Vector3(2f, 2f, 100f));

		GameObject background = Build.Object("TutorialBackground", parts.Ui);
		Build.Add<UISprite>(background, "spriteName", "gb_tutorial_background", "mColor", new Color(0f, 0f, 0f, 0.5f));
		background.AddComponent<BoxCollider>();
		Build.Add<CallOnClick>(background, "target", parts.Root, "functionName", "Close");
		Build.Set(parts.Root.GetComponent<TutorialRootBattleScript>(), "background", background,
			"firstPopup", Popup("FindGhostPopup1", parts.Ui, "A GHOST! RAISE YOUR PHONE AND TURN UNTIL IT IS IN SIGHT."),
			"secondPopup", Popup("FindGhostPopup2", parts.Ui, "IT MOVED! FOLLOW IT WITH YOUR PHONE."));

		GameObject phoneArrows = Build.Object("PhoneArrows", parts.Ui, GOTagDefines.TUTORIAL_PHONE_ARROW_MANAGER);
		string[] directions = { "Up", "Down", "Right", "Left" };
		object[] arrows = new object[directions.Length];
		for (int i = 0; i < arrows.Length; i++) {
			GameObject arrow = Build.Object(directions[i], phoneArrows);
			Build.Add<UISprite>(arrow, "spriteName", "gb_tutorial_arrow" + directions[i].ToLowerInvariant());
			arrow.active = false;
			arrows[i] = arrow;
		}
		Build.Add<TutorialPhoneArrowManager>(phoneArrows, "arrowArray", arrows);
		GameObject phone = Build.Object("TutorialPhone", parts.Camera, GOTagDefines.TUTORIAL_PHONE_MANAGER);
		Build.Add<UISprite>(phone, "spriteName", "gb_tutorial_iphone");
		phone.AddComponent<TutorialPhoneManager>();

		MapScene.ResultData();
	}

	// A popup that scales in with its text and an arrow whose two sprites blink in turn.
	static GameObject Popup(string name, GameObject parent, string text) {
		GameObject popup = Build.Object(name, parent);
		Build.Add<UISprite>(popup, "spriteName", "gb_tutorial_popup");
		GameObject arrow = Build.Object("Arrow", popup);
		Build.Add<SwapSpriteScript>(arrow, "spriteOne", Build.Sprite("ArrowOn", arrow, "gb_tutorial_arrow1"),
			"spriteTwo", Build.Sprite("ArrowOff", arrow, "gb_tutorial_arrow2"), "duration", 0.5f);
		// The text comes last: its fade, which no blinking stops, reports the end of a close.
		Build.Label("Text", popup, text);
		return popup;
	}
}
