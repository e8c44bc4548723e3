// The tracked call's cell of MissionScene's swap overlay: MissionCellManager clones one per tracked call, stacking
// them down from this one's height, and one more for the call to swap in.
using UnityEngine;

public static class OverlayMissionCell {
	[Prefab("Missions/OverlayMissionCell")]
	static Object Load() {
		GameObject cell = MissionCellPrefab.Tappable("OverlayMissionCell");
		cell.transform.localPosition = new Vector3(0f, 190f, 0f);
		return cell;
	}
}
