using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gallery of captured ghosts: one row of three tiles per scroll-view cell, in catalogue
/// order, and the doors that close over it when the player leaves.
/// </summary>
public class GalleryManager : MonoBehaviour {
	
	public enum GalleryViewEnum {
		TileView,
		Transitioning
	}
	
	private const int TILES_PER_ROW = 3;
	
	[SerializeField]
	private ScrollView scrollView;
	
	//Hidden template of one row: GalleryCell and ScrollViewCell with three GalleryTiles
	[SerializeField]
	private GameObject cellTemplate;
	
	//The doors slide to their closed local positions
	[SerializeField]
	private GameObject leftDoor;
	[SerializeField]
	private GameObject rightDoor;
	[SerializeField]
	private Vector3 leftDoorClosedPosition;
	[SerializeField]
	private Vector3 rightDoorClosedPosition;
	[SerializeField]
	private float doorCloseDuration = 0.5f;
	
	private GalleryViewEnum currentGalleryView = GalleryViewEnum.TileView;
	
	public GalleryViewEnum CurrentGalleryView {
		get { return currentGalleryView; }
		set { currentGalleryView = value; }
	}
	
	private void Awake() {
		// The template stays hidden; only its clones are used.
		cellTemplate.SetActiveRecursively(false);
	}
	
	private void Start() {
		// Lets the view spring back into bounds after a drag.
		scrollView.OffScreen = false;
		
		List<string> capturedGhosts = new List<string>();
		foreach (string ghostName in GhostManager.Instance.GhostNames) {
			if (PlayerStats.Instance.GhostHasBeenCaptured(ghostName)) {
				capturedGhosts.Add(ghostName);
			}
		}
		
		for (int rowStart = 0; rowStart < capturedGhosts.Count; rowStart += TILES_PER_ROW) {
			// Tiles past the last ghost get no name and hide themselves.
			string[] rowNames = new string[TILES_PER_ROW];
			for (int i = 0; i < TILES_PER_ROW && rowStart + i < capturedGhosts.Count; i++) {
				rowNames[i] = capturedGhosts[rowStart + i];
			}
			
			GameObject row = (GameObject)Instantiate(cellTemplate);
			row.SetActiveRecursively(true);
			scrollView.AddCell(row.GetComponent<ScrollViewCell>());
			row.GetComponent<GalleryCell>().Init(scrollView, rowNames, this);
		}
	}
	
	/// <summary>
	/// Starts closing both doors and returns the right door's tween, which ends with the left one.
	/// The view counts as transitioning from here on. The back button, the only caller, passes false.
	/// </summary>
	public UITweener CloseDoors(bool unused) {
		currentGalleryView = GalleryViewEnum.Transitioning;
		
		TweenPosition leftTween = TweenPosition.Begin(leftDoor, doorCloseDuration, leftDoorClosedPosition);
		leftTween.method = UITweener.Method.EaseIn;
		TweenPosition rightTween = TweenPosition.Begin(rightDoor, doorCloseDuration, rightDoorClosedPosition);
		rightTween.method = UITweener.Method.EaseIn;
		return rightTween;
	}
}
