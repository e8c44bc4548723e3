// Stand-in for NGUI's NGUITools (own code written from the game's callers, not NGUI's source): helpers.
public static class NGUITools {
	// A random integer from min to max, both included.
	public static int RandomRange(int min, int max) {
		if (min >= max) {
			return min;
		}
		return UnityEngine.Random.Range(min, max + 1);
	}
}
