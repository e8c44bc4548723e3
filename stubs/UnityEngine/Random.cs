// Stand-in for the Unity engine's Random (not the engine's code): a source of random numbers.
namespace UnityEngine {
	public static class Random {
		private static readonly System.Random rng = new System.Random();

		// In [0, 1], both ends included.
		public static float value { get { return rng.Next(0, 0x1000001) / (float)0x1000000; } }

		// In [min, max], both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// In [min, max): max is excluded (min when the range is empty).
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	}
}
