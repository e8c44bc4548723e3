// Resources "UI/Level Up UI": the mission rewards after a won battle (MissionController.LevelUp makes it). Two mission
// cells and two progress displays take turns (the second of each waits off screen, mirrored), and a cash animator
// pays the call and rank bonuses.
using UnityEngine;

public static class LevelUpUIPrefab {
	[Prefab("UI/Level Up UI")]
	static Object Create() {
		GameObject root = Build.Object("Level Up UI");
		GameObject closePanel = Build.Object("ClosePanel", root);
		GameObject cash = Build.Object("GetCashAnimator", root);
		GameObject effects = Build.Object("LandingEffects", cash);
		effects.AddComponent<ParticleSystem>();
		Build.Add<GetCashAnimator>(cash, "titleLabel", Label("Title", cash), "amountLabel", Label("Amount", cash),
			"iconSprite", Sprite("Icon", cash), "landingEffects", effects);
		cash.transform.localPosition = new Vector3(1000f, -250f, 0f);
		Build.Add<LevelUpUI>(root, "activeMissionCell", Cell("MissionCell1", root, 0f), "otherMissionCell", Cell("MissionCell2", root, 1000f),
			"activeDisplay", Display("ProgressDisplay1", root, 0f), "otherDisplay", Display("ProgressDisplay2", root, 1000f),
			"closePanel", closePanel, "cashAnimator", cash.GetComponent<GetCashAnimator>());
		return root;
	}

	static MissionCell Cell(string name, GameObject parent, float x) {
		GameObject cell = Build.Object(name, parent);
		cell.transform.localPosition = new Vector3(x, 120f, 0f);
		GameObject stars = Build.Object("Stars", cell);
		Sprite("Star", stars).spriteName = "gb_call_star";
		return Build.Add<MissionCell>(cell, "titleLabel", Label("Title", cell), "descriptionLabel", Build.Add<UILabel>(Build.Object("Description", cell), "lineWidth", 400),
			"progressLabel", Label("Progress", cell), "backgroundSprite", Sprite("Background", cell), "iconSprite", Sprite("Icon", cell),
			"completeCheckSprite", Sprite("Check", cell), "starParent", stars, "foreground", Build.Object("Foreground", cell));
	}

	static PlayerProgressDisplay Display(string name, GameObject parent, float x) {
		GameObject display = Build.Object(name, parent);
		display.transform.localPosition = new Vector3(x, -80f, 0f);
		return Build.Add<PlayerProgressDisplay>(display, "avatarIcon", Sprite("Avatar", display), "levelNumberLabel", Label("Level", display),
			"levelTitleLabel", Label("Rank", display), "baseStar", Sprite("Star", display).gameObject, "nameLabel", Label("Name", display),
			"sparksGameObject", Build.Object("Sparks", display), "finalSparksObject", Build.Object("FinalSparks", display));
	}

	static UILabel Label(string name, GameObject parent) {
		return Build.Object(name, parent).AddComponent<UILabel>();
	}

	static UISprite Sprite(string name, GameObject parent) {
		return Build.Object(name, parent).AddComponent<UISprite>();
	}
}
