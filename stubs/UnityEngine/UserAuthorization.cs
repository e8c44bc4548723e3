// Stand-in for the Unity engine's UserAuthorization (not the engine's code): permissions to ask the user for (combined with |).
namespace UnityEngine {
	public enum UserAuthorization {
		WebCam = 1,
		Microphone = 2
	}
}
