// The map's debug panel (part of MapScene): the game's debug tools as a build for testing places them, each on a
// button (or a drop-down list) of its own, and the prestige screen, which no code of the game opens, shown by the
// panel's button. A tool that works from its Start (the level-up) waits, disabled, for its button's event.
using UnityEngine;

public static class MapSceneDebugPanel {
	const string LevelUpEvent = "DebugLevelUp", PrestigeEvent = "DebugPrestige";

	public static void Create() {
		GameObject panel = Build.Object("DebugPanel");
		panel.transform.localPosition = new Vector3(-560f, 0f, 0f);
		Build.Add<UILabel>(Build.Object("Title", panel), "text", "DEBUG");
		Build.Add<DebugGiveCurrency>(Button(panel, "DebugCashButton", "+1000 CASH"), "amount", 1000, "isPettyCash", true);
		Build.Add<DebugGiveCurrency>(Button(panel, "DebugBucksButton", "+10 BUCKS"), "amount", 10, "isPettyCash", false);
		Build.Add<DebugCompleteMission>(Button(panel, "DebugCompleteCallButton", "COMPLETE FIRST CALL"), "missionToComplete", 0);
		Build.Add<DebugCompleteMission>(Button(panel, "DebugCompleteAllCallsButton", "COMPLETE ALL CALLS"), "allMissions", true);
		GameObject levelUp = Button(panel, "DebugLevelUpButton", "LEVEL UP");
		Build.Add<EventOnClick>(levelUp, "eventName", LevelUpEvent);
		DebugLevelUpScript script = Build.Add<DebugLevelUpScript>(levelUp, "number", 2);
		script.enabled = false;
		Build.Add<ComponentActivatorOnEvent>(levelUp, "activationEventName", LevelUpEvent, "component", script);
		Build.Object("DebugDifficultyList", panel).AddComponent<UIPopupList>().gameObject.AddComponent<DebugDifficultyList>();
		Build.Object("DebugGhostList", panel).AddComponent<UIPopupList>().gameObject.AddComponent<DebugPopulatePopupList>();
		Button(panel, "DebugFightNowButton", "FIGHT NOW").AddComponent<DebugFightNow>();
		Button(panel, "DebugRemoveSaveButton", "REMOVE SAVE").AddComponent<DebugRemovePlayerInfo>();
		Build.Add<EventOnClick>(Button(panel, "DebugPrestigeButton", "PRESTIGE"), "eventName", PrestigeEvent);
		Prestige();
	}

	// The prestige screen, hidden until its event: its bar fills, then (BarAnimationFinish, the bar tween's finish
	// message) the stamp comes down with its sparks and, a second later, the done button takes taps and closes it.
	static void Prestige() {
		GameObject root = Build.Object("Prestige");
		Build.Add<GameObjectActivatorOnEvent>(root, "eventName", PrestigeEvent);
		GameObject screen = Build.Object("PrestigeScreen", root);
		Build.Add<UISprite>(screen, "spriteName", "gb_prestige_bg");
		Build.Add<UILabel>(Build.Object("Title", screen), "text", "PRESTIGE");
		GameObject bar = Build.Object("Bar", screen);
		Build.Add<UISprite>(bar, "spriteName", "gb_prestige_bar");
		Build.Add<TweenScale>(bar, "from", new Vector3(0f, 1f, 1f), "to", Vector3.one, "duration", 1f,
			"eventReceiver", screen, "callWhenFinished", "BarAnimationFinish");
		GameObject stamp = Build.Object("Stamp", screen);
		Build.Add<UISprite>(Build.Object("StampSprite", stamp), "spriteName", "gb_prestige_stamp", "color", Color.clear);
		GameObject effects = Build.Object("Effects", screen);
		effects.AddComponent<ParticleSystem>();
		GameObject done = Button(screen, "PrestigeDoneButton", "DONE");
		done.GetComponent<BoxCollider>().enabled = false;
		Build.Add<PrestigeCloseButton>(done, "rootPrestige", root);
		Build.Add<PrestigeUIManager>(screen, "stamp", stamp, "doneCollider", done.GetComponent<BoxCollider>(), "effects", effects);
		screen.SetActiveRecursively(false);
	}

	static GameObject Button(GameObject parent, string name, string text) {
		GameObject button = Build.Object(name, parent);
		button.AddComponent<BoxCollider>();
		Build.Add<UILabel>(Build.Object("Label", button), "text", text);
		return button;
	}
}
