// The hint shown while the tutorial battle loads (BestExperienceScene): how to hold the phone. The next level is
// asked for at once, so the hint is kept across loads until the game's loading fades out (BestExperienceManager).
using UnityEngine;

public static class BestExperienceScene {
	[Scene("BestExperienceScene")]
	static void Load() {
		GameObject go = Build.Object("BestExperienceManager");
		UnityEngine.Object.DontDestroyOnLoad(go);
		UISprite phone = Build.Sprite("PhoneSprite", go, "gb_tutorial_iphonedefault");
		UILabel label = Build.Label("HintLabel", go, "FOR THE BEST EXPERIENCE, HOLD YOUR PHONE UP AND TURN IN ITS DIRECTION");
		Build.Add<BestExperienceManager>(go, "spritesToSwitch", new object[] { phone }, "label", label);
	}
}
