// The headline prefab that the map's news ticker (NewsScroller) clones and recycles.
using UnityEngine;

public static class NewsLabel {
	[Prefab("Map/NewsLabel")]
	static Object Load() {
		GameObject label = Build.Object("NewsLabel");
		label.AddComponent<UILabel>();
		return label;
	}
}
