// Stand-in for the Unity engine's WrapMode (not the engine's code): what an animation clip does at its end.
namespace UnityEngine {
	public enum WrapMode {
		Default = 0,
		Once = 1,
		Loop = 2
	}
}
