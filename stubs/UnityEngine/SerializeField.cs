// Stand-in for the Unity engine's SerializeField attribute (not the engine's code): a private field marked with it
// is serialized (copied by Instantiate, filled in on a new component) like a public one.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
