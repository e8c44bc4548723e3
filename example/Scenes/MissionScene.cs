// The calls (missions) screen (MissionScene), reached from the map's headquarters menu: MissionCellManager fills a
// list per star count with a cell per call, and keeps the swap overlay of the three tracked calls, transparent and
// untouchable until a call not tracked is tapped; a tracked cell tapped then gives its place to that call.
using UnityEngine;

public static class MissionScene {
	[Scene("MissionScene")]
	static void Load() {
		GameObject root = Build.Object("Missions");
		GameObject back = Build.Object("BackButton", root);
		Build.Add<GoToMapSceneButton>(back, "currentSceneName", "MissionScene");
		back.AddComponent<BoxCollider>();
		Build.Add<UILabel>(Build.Object("Label", back), "text", "BACK");
		Build.Add<UILabel>(Build.Object("Title", root), "text", "CALLS");
		GameObject manager = Build.Object("MissionCellManager", root);
		object[] lists = new object[3];
		for (int i = 0; i < lists.Length; i++) {
			GameObject list = Build.Object("Calls" + (i + 1) + "Star", manager);
			list.transform.localPosition = new Vector3(-640f + 640f * i, 200f, 0f);
			lists[i] = Build.Add<ScrollView>(list, "cellClickResponder", manager);
		}
		GameObject overlay = Build.Object("TrackedCallsOverlay", manager);
		Build.Add<UISprite>(overlay, "spriteName", "gb_call_overlay");
		Build.Add<UILabel>(Build.Object("Hint", overlay), "text", "PICK A TRACKED CALL TO REPLACE");
		Build.Add<MissionCellManager>(manager, "scrollViews", lists, "missionCellPrefab", Resources.Load("Missions/MissionCell"),
			"overLayMissionCellPrefab", Resources.Load("Missions/OverlayMissionCell"), "trackedMissionOverlay", overlay);
	}
}
