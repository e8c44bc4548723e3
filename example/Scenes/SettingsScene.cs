// The settings: one switch for each setting, the button back to the map, and the community corner: the studio's
// social pages (a one-time bonus each), the support e-mail and the studio's other games.
using UnityEngine;

public static class SettingsScene {
	[Scene("SettingsScene")]
	static void Create() {
		GameObject root = Build.Object("Settings");
		Build.BackToMap(root, "SettingsScene");
		Switch(root, "MusicSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.MUSIC);
		Switch(root, "SoundSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.SFX);
		Switch(root, "VibrationSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.VIBRATION);
		Switch(root, "OfflineSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.FORCE_OFFLINE);
		Switch(root, "AlertsSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.ALERTS);
		Community(Build.Object("Community", root));
	}

	static void Community(GameObject parent) {
		Social(parent, "FacebookButton", "LIKE US", PlayerStats.SocialMediaBonuses.FACEBOOK, "http://www.facebook.com/examplestudio");
		Social(parent, "TwitterFollowButton", "FOLLOW US", PlayerStats.SocialMediaBonuses.TWITTER, "http://twitter.com/examplestudio");
		Social(parent, "YouTubeButton", "WATCH US", PlayerStats.SocialMediaBonuses.YOUTUBE, "http://www.youtube.com/examplestudio");
		Build.Button("SupportButton", parent, "SUPPORT").AddComponent<BRATEVELSupportButton>();
		Build.Button("MoreGamesButton", parent, "MORE GAMES").AddComponent<MoreBRATEVELButton>();
	}

	// A social page's button with the checkmark of its claimed bonus.
	static void Social(GameObject parent, string name, string text, PlayerStats.SocialMediaBonuses network, string page) {
		GameObject button = Build.Button(name, parent, text);
		UISprite checkmark = Build.Sprite("Checkmark", button, "gb_settings_checkmarkinactive");
		Build.Add<SocialBusterBucksButton>(button, "checkmark", checkmark, "webPage", page, "socialMediaBonus", network, "busterBuckBonus", 100);
	}

	static void Switch(GameObject parent, string name, PlayerStats.PlayerGameSettings.SettingsTypeEnum setting) {
		GameObject button = Build.Object(name, parent);
		Build.Add<UISprite>(button, "spriteName", "gb_settings_switchon");
		Build.Add<SettingsButton>(button, "settingType", setting);
		button.AddComponent<BoxCollider>();
	}
}
