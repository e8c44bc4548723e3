// Stand-in for the Unity engine's RequireComponent attribute (not the engine's code): kept as a mark only; the
// stand-in adds no component for it (the scenes the host builds hold what they need).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
		}
	}
}
