// The call (mission) cell that MissionScene's MissionCellManager clones into its three lists, one per call; its
// shape is also the tracked cells' (OverlayMissionCell) and the map's pull-down cells'.
using UnityEngine;

public static class MissionCellPrefab {
	[Prefab("Missions/MissionCell")]
	static Object Load() {
		return Tappable("MissionCell");
	}

	// A cell of a list: it takes the taps and drags (ScrollViewCell, with a collider).
	public static GameObject Tappable(string name) {
		GameObject cell = Cell(null, name);
		cell.AddComponent<ScrollViewCell>();
		Build.Set(cell.AddComponent<BoxCollider>(), "size", new Vector3(600f, 180f, 1f));
		return cell;
	}

	// The title, progress and description of the call, its icon, its stars (copies of a hidden template star),
	// the tick of a finished call, the banner of a tracked one and the cover over one not tracked.
	public static GameObject Cell(GameObject parent, string name) {
		GameObject cell = Build.Object(name, parent);
		UISprite background = Build.Sprite("Background", cell, "gb_call_CellDefault"), icon = Build.Sprite("Icon", cell);
		UILabel title = Build.Label("Title", cell), progress = Build.Label("Progress", cell), description = Build.Label("Description", cell);
		description.lineWidth = 420;
		UISprite banner = Build.Sprite("TrackBanner", cell, "gb_call_tracked"), check = Build.Sprite("Check", cell, "gb_call_check");
		GameObject stars = Build.Object("Stars", cell);
		Build.Sprite("Star", stars, "gb_call_star");
		GameObject cover = Build.Sprite("Foreground", cell, "gb_call_cover").gameObject;
		Build.Label("Label", cover, "NOT TRACKED");
		Build.Add<MissionCell>(cell, "backgroundSprite", background, "iconSprite", icon, "titleLabel", title, "progressLabel", progress,
			"descriptionLabel", description, "trackBannerSprite", banner, "completeCheckSprite", check, "starParent", stars, "foreground", cover);
		return cell;
	}
}
