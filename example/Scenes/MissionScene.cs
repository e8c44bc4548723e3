// The calls (missions) screen (MissionScene), reached from the map's headquarters menu: MissionCellManager fills a
// list per star count with a cell per call, and keeps the swap overlay of the three tracked calls, transparent and
// untouchable until a call not tracked is tapped; a tracked cell tapped then gives its place to that call.
using UnityEngine;

public static class MissionScene {
	[Scene("MissionScene")]
	static void Load() {
		GameObject root = Build.Object("Missions");
		Build.Label("Label", Build.BackToMap(root, "MissionScene"), "BACK");
		Build.Label("Title", root, "CALLS");
		GameObject manager = Build.Object("MissionCellManager", root);
		object[] lists = new object[3];
		for (int i = 0; i < lists.Length; i++) {
			GameObject list = Build.At("Calls" + (i + 1) + "Star", manager, new Vector3(-640f + 640f * i, 200f, 0f));
			lists[i] = Build.Add<ScrollView>(list, "cellClickResponder", manager);
		}
		GameObject overlay = Build.Object("TrackedCallsOverlay", manager);
		Build.Add<UISprite>(overlay, "spriteName", "gb_call_overlay");
		Build.Label("Hint", overlay, "PICK A TRACKED CALL TO REPLACE");
		Build.Add<MissionCellManager>(manager, "scrollViews", lists, "missionCellPrefab", Resources.Load("Missions/MissionCell"),
			"overLayMissionCellPrefab", Resources.Load("Missions/OverlayMissionCell"), "trackedMissionOverlay", overlay);
	}
}
