// The dot that UIPagination clones for each page of its SnapPanel (Resources "Pagination Dot").
using UnityEngine;

public static class PaginationDot {
	[Prefab("Pagination Dot")]
	static Object Create() {
		GameObject dot = Build.Object("Pagination Dot");
		Build.Add<UISprite>(dot, "spriteName", "Dark");
		return dot;
	}
}
