// The player's profile (the locker): rank, stars, name and avatar, the stats, the wallet; buttons back to the
// map and to edit the profile.
using UnityEngine;

public static class ProfileScene {
	[Scene("ProfileScene")]
	static void Create() {
		GameObject root = Build.Object("Profile");
		Build.Add<GoToMapSceneButton>(Button(root, "BackButton"), "currentSceneName", "ProfileScene");
		Build.Add<SceneChangeButton>(Button(root, "EditProfileButton"), "functionName", "TransitionToProfileCreation");

		GameObject progress = Build.Object("Progress", root);
		GameObject stars = Build.Object("Stars", progress);
		Build.Add<PlayerProgressDisplay>(progress,
			"avatarIcon", Build.Add<UISprite>(Build.Object("Avatar", progress)),
			"levelNumberLabel", Build.Add<UILabel>(Build.Object("LevelNumber", progress)),
			"levelTitleLabel", Build.Add<UILabel>(Build.Object("LevelTitle", progress)),
			"baseStar", Build.Add<UISprite>(Build.Object("Star", stars)).gameObject,
			"nameLabel", Build.Add<UILabel>(Build.Object("Name", progress)));
		Build.Add<UISprite>(Build.Object("IdCardAvatar", root)).gameObject.AddComponent<AvatarSprite>();

		GameObject stats = Build.Object("Stats", root);
		Stat<AverageAccuracyScript>(stats, "AverageAccuracy");
		Stat<BestAccuracyScript>(stats, "BestAccuracy");
		Stat<CallsCompletedScript>(stats, "CallsCompleted");
		Stat<GhostsCapturedScript>(stats, "GhostsCaptured");
		Stat<GhostsEscapedScript>(stats, "GhostsEscaped");
		Stat<GhostsFoughtScript>(stats, "GhostsFought");
		Stat<QuickestBattleScript>(stats, "QuickestBattle");
		Stat<TimeInGameScript>(stats, "TimeInGame");
		Stat<TotalCurrencyScript>(stats, "TotalCurrency");
		Stat<UtilitiesDeployedScript>(stats, "UtilitiesDeployed");

		GameObject wallet = Build.Object("Wallet", root);
		Build.Add<UILabel>(Build.Object("Cash", wallet)).gameObject.AddComponent<CashLabel>();
		Build.Add<UILabel>(Build.Object("Bucks", wallet)).gameObject.AddComponent<BucksLabel>();
	}

	static GameObject Button(GameObject parent, string name) {
		GameObject button = Build.Object(name, parent);
		button.AddComponent<BoxCollider>();
		return button;
	}

	static void Stat<T>(GameObject parent, string name) where T : TrackStatsScript {
		Build.Add<UILabel>(Build.Object(name, parent)).gameObject.AddComponent<T>();
	}
}
