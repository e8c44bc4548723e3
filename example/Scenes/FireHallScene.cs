// The HQ loader (FireHallScene): FirehallManager with its labels; it sends a returning player on to the map (or a
// player still in the tutorial to the battle) and goes when the game's loading fades out.
using UnityEngine;

public static class FireHallScene {
	[Scene("FireHallScene")]
	static void Load() {
		GameObject go = Build.Object("FirehallManager");
		Build.Add<FirehallManager>(go,
			"downloadingLabel", Hidden("DownloadingLabel", go, "DOWNLOADING HD ART"),
			"loadingLabel", Hidden("LoadingLabel", go, "LOADING..."),
			"progressLabel", Hidden("ProgressLabel", go, "0%"));
	}

	// A label hidden until the manager shows it.
	static UILabel Hidden(string name, GameObject parent, string text) {
		UILabel label = Build.Label(name, parent, text);
		label.enabled = false;
		return label;
	}
}
