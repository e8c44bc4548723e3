/*
 * Handles the hardware back key in the gallery. Only while the gallery shows its tile view does it
 * start closing the doors. When the door tween finishes, it clears the new-captured flags, plays
 * the back sound and returns to the map.
 */
using UnityEngine;

public class GalleryBackButton : MonoBehaviour {
	
	[SerializeField]
	private GalleryManager galleryManager;
	
	private AudioManager audioManager;
	
	// Use this for initialization
	private void Start () {
		audioManager = GameObject.FindGameObjectWithTag (GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
	}
	
	private void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable keeps a disabled button from reacting to
		// the back key.
		SceneManager.Instance.BackButtonPressed += HardBackButtonPressed;
	}
	
	private void OnDisable() {
		SceneManager.Instance.BackButtonPressed -= HardBackButtonPressed;
	}
	
	private void HardBackButtonPressed() {
		if(galleryManager.CurrentGalleryView == GalleryManager.GalleryViewEnum.TileView) {
			OnClick();
			// Marking the view as transitioning stops a second press from starting another close.
			galleryManager.CurrentGalleryView = GalleryManager.GalleryViewEnum.Transitioning;
		}
	}
	
	private void OnClick() {
		UITweener tween = galleryManager.CloseDoors(false);
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "AfterClose";
	}
	
	private void AfterClose() {
		PlayerStats.Instance.ClearNewCaptured();
		
		audioManager.PlayAudio(AudioManager.GB_BACK_SOUND);
		SceneManager.Instance.TransitionToMap(SceneNameDefines.GALLERY_SCENE);
	}
}
