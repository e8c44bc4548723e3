// The gallery of captured ghosts: a scroll view filled with rows of three tiles from a hidden row template,
// the two doors that close over it, and the back button.
using UnityEngine;

/// <summary>
/// Builds the gallery of captured ghosts: a scroll view holding one row of three tiles, which
/// GalleryManager gets as its cell template, two side doors and a back button wired to that
/// manager.
/// </summary>
public static class GalleryScene {
	[Scene("GalleryScene")]
	static void Create() {
		GameObject root = Build.Object("Gallery");
		ScrollView scrollView = Build.Add<ScrollView>(Build.Object("GalleryScroll", root));

		GameObject row = Build.Object("GalleryRow", scrollView.gameObject);
		row.AddComponent<ScrollViewCell>();
		// Each tile gets its own collider and a NEW mark, and the three GalleryTile components are
		// collected here in order for GalleryCell.
		object[] tiles = new object[3];
		for (int i = 0; i < tiles.Length; i++) {
			GameObject tile = Build.Object("Tile" + (i + 1), row);
			tile.AddComponent<BoxCollider>();
			GameObject newMark = Build.Object("New", tile);
			Build.Add<UILabel>(newMark, "text", "NEW");
			tiles[i] = Build.Add<GalleryTile>(tile,
				"nameLabel", Build.Label("Name", tile),
				"ghostSprite", Build.Sprite("Picture", tile),
				"newMark", newMark,
				"spriteNamePrefix", "gb_gallery_");
		}
		Build.Add<GalleryCell>(row, "tiles", tiles);

		// The doors start 800 units either side of centre, and GalleryManager is given 240 either
		// side as their closed positions.
		GameObject leftDoor = Build.At("LeftDoor", root, new Vector3(-800, 0, 0));
		Build.Add<UISprite>(leftDoor);
		GameObject rightDoor = Build.At("RightDoor", root, new Vector3(800, 0, 0));
		Build.Add<UISprite>(rightDoor);
		GalleryManager manager = Build.Add<GalleryManager>(root, "scrollView", scrollView, "cellTemplate", row,
			"leftDoor", leftDoor, "rightDoor", rightDoor,
			"leftDoorClosedPosition", new Vector3(-240, 0, 0), "rightDoorClosedPosition", new Vector3(240, 0, 0));

		GameObject back = Build.Object("BackButton", root);
		Build.Add<GalleryBackButton>(back, "galleryManager", manager);
		back.AddComponent<BoxCollider>();
	}
}
