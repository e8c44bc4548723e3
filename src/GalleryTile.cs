using UnityEngine;

/// <summary>
/// One ghost in the gallery: its display name, its picture and a mark while it is newly
/// captured. Touches on the tile scroll the gallery.
/// </summary>
public class GalleryTile : MonoBehaviour {
	
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UISprite ghostSprite;
	//Shown while the ghost is in the player's new-captured list
	[SerializeField]
	private GameObject newMark;
	//The picture's sprite name is this prefix plus the ghost's name
	[SerializeField]
	private string spriteNamePrefix = string.Empty;
	
	private ScrollView scrollView;
	private GalleryManager galleryManager;
	
	/// <summary>
	/// An empty name hides the tile (the end of the last row).
	/// </summary>
	public void Init(ScrollView sv, string ghostName, GalleryManager parent) {
		scrollView = sv;
		galleryManager = parent;
		
		if (string.IsNullOrEmpty(ghostName)) {
			gameObject.SetActiveRecursively(false);
			return;
		}
		
		if (nameLabel != null) {
			nameLabel.text = GhostManager.Instance.GetDisplayNameForGhost(ghostName);
		}
		if (ghostSprite != null) {
			ghostSprite.spriteName = spriteNamePrefix + ghostName;
		}
		if (newMark != null) {
			newMark.SetActiveRecursively(PlayerStats.Instance.GhostIsNew(ghostName));
		}
	}
	
	private bool IsScrollable() {
		return scrollView != null && galleryManager != null && galleryManager.CurrentGalleryView == GalleryManager.GalleryViewEnum.TileView;
	}
	
	//  NGUI press and drag
	private void OnPress(bool isDown) {
		// A release always goes through, so a press is never left open.
		if (IsScrollable() || (!isDown && scrollView != null)) {
			scrollView.Press(isDown);
		}
	}
	
	private void OnDrag(Vector2 delta) {
		if (IsScrollable()) {
			scrollView.Drag(delta);
		}
	}
}
