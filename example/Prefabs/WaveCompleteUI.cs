// Resources "Wave Complete UI": the newspaper shown when a wave's reward is collected (GhostWaveCompleteUIManager
// fills it and pays the reward) and its close button, tappable after a delay (GhostWaveCompleteCloseButton).
using UnityEngine;

public static class WaveCompleteUI {
	[Prefab("Wave Complete UI")]
	static Object Load() {
		GameObject root = Build.Object("Wave Complete UI");
		GameObject paper = Build.Object("Newspaper", root);
		Build.Add<UISprite>(paper, "spriteName", "gb_newspaper");
		Build.Add<GhostWaveCompleteUIManager>(root,
			"newspaperTitle", Build.Label("Title", paper),
			"avatarIcon", Build.Sprite("Avatar", paper),
			"pettyCashRewardLabel", Build.Label("PettyCashReward", paper),
			"busterBucksRewardLabel", Build.Label("BusterBucksReward", paper));
		GameObject close = Build.Object("WaveCompleteCloseButton", root);
		BoxCollider collider = Build.Add<BoxCollider>(close, "enabled", false);
		UILabel tapToClose = Build.Label("TapToClose", close, "TAP TO CLOSE");
		tapToClose.enabled = false;
		Build.Add<GhostWaveCompleteCloseButton>(close, "rootWaveComplete", root, "tapToCloseLabel", tapToClose, "myCollider", collider);
		return root;
	}
}
