// The HQ loader (FireHallScene): FirehallManager with its labels; it sends a returning player on to the map (or a
// player still in the tutorial to the battle) and goes when the game's loading fades out.
using UnityEngine;

public static class FireHallScene {
	[Scene("FireHallScene")]
	static void Load() {
		GameObject go = Build.Object("FirehallManager");
		Build.Add<FirehallManager>(go,
			"downloadingLabel", Label(go, "DownloadingLabel", "DOWNLOADING HD ART"),
			"loadingLabel", Label(go, "LoadingLabel", "LOADING..."),
			"progressLabel", Label(go, "ProgressLabel", "0%"));
	}

	// Hidden until the manager shows it.
	static UILabel Label(GameObject parent, string name, string text) {
		UILabel label = Build.Add<UILabel>(Build.Object(name, parent), "text", text);
		label.enabled = false;
		return label;
	}
}
