// The player's profile (the locker): rank, stars, name and avatar, the stats, the wallet; buttons back to the
// map and to edit the profile.
using UnityEngine;

public static class ProfileScene {
	[Scene("ProfileScene")]
	static void Create() {
		GameObject root = Build.Object("Profile");
		Build.BackToMap(root, "ProfileScene");
		GameObject edit = Build.Object("EditProfileButton", root);
		edit.AddComponent<BoxCollider>();
		Build.Add<SceneChangeButton>(edit, "functionName", "TransitionToProfileCreation");

		GameObject progress = Build.Object("Progress", root);
		GameObject stars = Build.Object("Stars", progress);
		// Build.Add takes field-name and value pairs; baseStar gets the GameObject of the single
		// Star sprite under Stars, not the UISprite itself.
		Build.Add<PlayerProgressDisplay>(progress,
			"avatarIcon", Build.Sprite("Avatar", progress),
			"levelNumberLabel", Build.Label("LevelNumber", progress),
			"levelTitleLabel", Build.Label("LevelTitle", progress),
			"baseStar", Build.Sprite("Star", stars).gameObject,
			"nameLabel", Build.Label("Name", progress));
		Build.Sprite("IdCardAvatar", root).gameObject.AddComponent<AvatarSprite>();

		GameObject stats = Build.Object("Stats", root);
		// Each stat is a label named after its statistic, carrying the matching TrackStatsScript
		// subtype; all ten go under the Stats object.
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

		// The wallet is built by EquipmentScene's helper, so it matches the one on that screen,
		// under this root.
		EquipmentScene.Wallet(root);
	}

	/// <summary>
	/// The constraint only admits TrackStatsScript subtypes; the component goes on the label's
	/// GameObject.
	/// </summary>
	static void Stat<T>(GameObject parent, string name) where T : TrackStatsScript {
		Build.Label(name, parent).gameObject.AddComponent<T>();
	}
}
