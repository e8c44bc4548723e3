// The settings: one switch for each setting, and the button back to the map.
using UnityEngine;

public static class SettingsScene {
	[Scene("SettingsScene")]
	static void Create() {
		GameObject root = Build.Object("Settings");
		GameObject back = Build.Object("BackButton", root);
		Build.Add<GoToMapSceneButton>(back, "currentSceneName", "SettingsScene");
		back.AddComponent<BoxCollider>();
		Switch(root, "MusicSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.MUSIC);
		Switch(root, "SoundSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.SFX);
		Switch(root, "VibrationSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.VIBRATION);
		Switch(root, "OfflineSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.FORCE_OFFLINE);
		Switch(root, "AlertsSwitch", PlayerStats.PlayerGameSettings.SettingsTypeEnum.ALERTS);
	}

	static void Switch(GameObject parent, string name, PlayerStats.PlayerGameSettings.SettingsTypeEnum setting) {
		GameObject button = Build.Object(name, parent);
		Build.Add<UISprite>(button, "spriteName", "gb_settings_switchon");
		Build.Add<SettingsButton>(button, "settingType", setting);
		button.AddComponent<BoxCollider>();
	}
}
