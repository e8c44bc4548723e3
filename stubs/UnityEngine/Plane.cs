// Stand-in for the Unity engine's Plane (not the engine's code): the game only names the type (in a RequireComponent).
namespace UnityEngine {
	public struct Plane {
	}
}
