// Stand-in for the Unity engine's ExecuteInEditMode attribute (not the engine's code): a mark only, as there is
// no editor.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
