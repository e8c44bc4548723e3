// Stand-in for the Unity engine's QualitySettings (not the engine's code): rendering settings, kept as set.
namespace UnityEngine {
	public static class QualitySettings {
		public static float lodBias { get; set; } = 1f;
		public static BlendWeights blendWeights { get; set; } = BlendWeights.OneBone;

		// Nothing is rendered here.
		public static void SetQualityLevel(int index) { }
	}
}
