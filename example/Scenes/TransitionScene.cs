// The scene shown under the loading cover between two menu screens (TransitionScene): it frees memory, then has
// SceneManager load the next screen.
using UnityEngine;

public static class TransitionScene {
	[Scene("TransitionScene")]
	static void Load() {
		Build.Object("TransitionLoading").AddComponent<TransitionLoadingScript>();
	}
}
