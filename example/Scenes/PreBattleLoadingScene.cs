// The scene shown under the loading cover before a battle (PreBattleLoadingScene): it frees memory, then has
// SceneManager load the battle.
using UnityEngine;

public static class PreBattleLoadingScene {
	[Scene("PreBattleLoadingScene")]
	static void Load() {
		Build.Object("BattlePreLoading").AddComponent<BattlePreLoadingScript>();
	}
}
