// The map's debug panel (part of MapScene): the game's debug tools as a build for testing places them, each on a
// button (or a drop-down list) of its own, and the prestige screen, which no code of the game opens, shown by the
// panel's button. A tool that works from its Start (the level-up) waits, disabled, for its button's event.
using UnityEngine;

public static class MapSceneDebugPanel {
	const string LevelUpEvent = "DebugLevelUp", PrestigeEvent = "DebugPrestige";

	public static void Create() {
		GameObject panel = Build.At("DebugPanel", null, new Vector3(-560f, 0f, 0f));
		Build.Label("Title", panel, "DEBUG");
		Build.Add<DebugGiveCurrency>(Build.Button("DebugCashButton", panel, "+1000 CASH"), "amount", 1000, "isPettyCash", true);
		Build.Add<DebugGiveCurrency>(Build.Button("DebugBucksButton", panel, "+10 BUCKS"), "amount", 10, "isPettyCash", false);
		Build.Add<DebugCompleteMission>(Build.Button("DebugCompleteCallButton", panel, "COMPLETE FIRST CALL"), "missionToComplete", 0);
		Build.Add<DebugCompleteMission>(Build.Button("DebugCompleteAllCallsButton", panel, "COMPLETE ALL CALLS"), "allMissions", true);
		GameObject levelUp = Build.Button("DebugLevelUpButton", panel, "LEVEL UP");
		Build.Add<EventOnClick>(levelUp, "eventName", LevelUpEvent);
		DebugLevelUpScript script = Build.Add<DebugLevelUpScript>(levelUp, "number", 2);
		script.enabled = false;
		Build.Add<ComponentActivatorOnEvent>(levelUp, "activationEventName", LevelUpEvent, "component", script);
		Build.Object("DebugDifficultyList", panel).AddComponent<UIPopupList>().gameObject.AddComponent<DebugDifficultyList>();
		Build.Object("DebugGhostList", panel).AddComponent<UIPopupList>().gameObject.AddComponent<DebugPopulatePopupList>();
		Build.Button("DebugFightNowButton", panel, "FIGHT NOW").AddComponent<DebugFightNow>();
		Build.Button("DebugRemoveSaveButton", panel, "REMOVE SAVE").AddComponent<DebugRemovePlayerInfo>();
		Build.Add<EventOnClick>(Build.Button("DebugPrestigeButton", panel, "PRESTIGE"), "eventName", PrestigeEvent);
		Prestige();
	}

	// The prestige screen, hidden until its event: its bar fills, then (BarAnimationFinish, the bar tween's finish
	// message) the stamp comes down with its sparks and, a second later, the done button takes taps and closes it.
	static void Prestige() {
		GameObject root = Build.Object("Prestige");
		Build.Add<GameObjectActivatorOnEvent>(root, "eventName", PrestigeEvent);
		GameObject screen = Build.Object("PrestigeScreen", root);
		Build.Add<UISprite>(screen, "spriteName", "gb_prestige_bg");
		Build.Label("Title", screen, "PRESTIGE");
		GameObject bar = Build.Object("Bar", screen);
		Build.Add<UISprite>(bar, "spriteName", "gb_prestige_bar");
		Build.Add<TweenScale>(bar, "from", new Vector3(0f, 1f, 1f), "to", Vector3.one, "duration", 1f,
			"eventReceiver", screen, "callWhenFinished", "BarAnimationFinish");
		GameObject stamp = Build.Object("Stamp", screen);
		Build.Add<UISprite>(Build.Object("StampSprite", stamp), "spriteName", "gb_prestige_stamp", "color", Color.clear);
		GameObject effects = Build.Object("Effects", screen);
		effects.AddComponent<ParticleSystem>();
		GameObject done = Build.Button("PrestigeDoneButton", screen, "DONE");
		done.GetComponent<BoxCollider>().enabled = false;
		Build.Add<PrestigeCloseButton>(done, "rootPrestige", root);
		Build.Add<PrestigeUIManager>(screen, "stamp", stamp, "doneCollider", done.GetComponent<BoxCollider>(), "effects", effects);
		screen.SetActiveRecursively(false);
	}
}
