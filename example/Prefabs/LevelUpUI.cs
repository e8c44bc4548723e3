// Resources "UI/Level Up UI": the mission rewards after a won battle (MissionController.LevelUp makes it). Two mission
// cells and two progress displays take turns (the second of each waits off screen, mirrored), and a cash animator
// pays the call and rank bonuses.
using UnityEngine;

public static class LevelUpUIPrefab {
	[Prefab("UI/Level Up UI")]
	static Object Create() {
		GameObject root = Build.Object("Level Up UI");
		GameObject closePanel = Build.Object("ClosePanel", root);
		GetCashAnimator cash = PostBattleScene.CashAnimator(root, new Vector3(1000f, -250f, 0f));
		Build.Add<LevelUpUI>(root, "activeMissionCell", Cell("MissionCell1", root, 0f), "otherMissionCell", Cell("MissionCell2", root, 1000f),
			"activeDisplay", Display("ProgressDisplay1", root, 0f), "otherDisplay", Display("ProgressDisplay2", root, 1000f),
			"closePanel", closePanel, "cashAnimator", cash);
		return root;
	}

	static MissionCell Cell(string name, GameObject parent, float x) {
		GameObject cell = Build.At(name, parent, new Vector3(x, 120f, 0f));
		GameObject stars = Build.Object("Stars", cell);
		Build.Sprite("Star", stars, "gb_call_star");
		return Build.Add<MissionCell>(cell, "titleLabel", Build.Label("Title", cell), "descriptionLabel", Build.Add<UILabel>(Build.Object("Description", cell), "lineWidth", 400),
			"progressLabel", Build.Label("Progress", cell), "backgroundSprite", Build.Sprite("Background", cell), "iconSprite", Build.Sprite("Icon", cell),
			"completeCheckSprite", Build.Sprite("Check", cell), "starParent", stars, "foreground", Build.Object("Foreground", cell));
	}

	static PlayerProgressDisplay Display(string name, GameObject parent, float x) {
		GameObject display = Build.At(name, parent, new Vector3(x, -80f, 0f));
		return Build.Add<PlayerProgressDisplay>(display, "avatarIcon", Build.Sprite("Avatar", display), "levelNumberLabel", Build.Label("Level", display),
			"levelTitleLabel", Build.Label("Rank", display), "baseStar", Build.Sprite("Star", display).gameObject, "nameLabel", Build.Label("Name", display),
			"sparksGameObject", Build.Object("Sparks", display), "finalSparksObject", Build.Object("FinalSparks", display));
	}
}
