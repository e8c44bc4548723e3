// Stand-in for the Unity engine's AddComponentMenu attribute (not the engine's code): a mark only, as there is
// no editor menu.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
