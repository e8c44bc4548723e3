// The map scene (MapScene), reached from the HQ loader: the cover is lifted by the persistent managers, so the
// scene holds what the map's own scripts look up; here, the quit popup that the Back key opens.
using UnityEngine;

public static class MapScene {
	[Scene("MapScene")]
	static void Load() {
		QuitPopup();
		HeadquartersButtons();
	}

	// The way to the headquarters' screens: equipment, profile and gallery (SceneChangeButton, on press; the
	// gallery's "new" badge shows while captured ghosts are unseen) and settings (GoToSettingButton).
	static void HeadquartersButtons() {
		GameObject menu = Build.Object("HeadquartersMenu");
		Build.Add<SceneChangeButton>(Button(menu, "EquipmentButton", "EQUIPMENT"), "functionName", "TransitionToEquipment");
		Build.Add<SceneChangeButton>(Button(menu, "ProfileButton", "PROFILE"), "functionName", "TransitionToProfile");
		GameObject gallery = Button(menu, "GalleryButton", "GALLERY");
		Build.Add<SceneChangeButton>(gallery, "functionName", "TransitionToGallery");
		Build.Add<UILabel>(Build.Object("NewGalleryArrow", gallery), "text", "NEW").gameObject.AddComponent<NewGalleryArrow>();
		Button(menu, "SettingsButton", "SETTINGS").AddComponent<GoToSettingButton>();
	}

	// QuitGamePopupManager: the confirm popup (hidden until Back) with its YES button queuing the quit event and
	// its NO button hiding it again, and the vignette shown while the game quits.
	static void QuitPopup() {
		GameObject manager = Build.Object("QuitGamePopup");
		GameObject popup = Build.Object("QuitConfirmPopup", manager);
		Build.Add<UISprite>(popup, "spriteName", "gb_popup_bg");
		Build.Add<UILabel>(Build.Object("QuitQuestion", popup), "text", "ARE YOU SURE YOU WANT TO QUIT?");
		GameObject yes = Button(popup, "QuitYesButton", "YES");
		Build.Add<EventOnClick>(yes, "eventName", BRATEVELEventDefines.QUIT_GAME);
		GameObject no = Button(popup, "QuitNoButton", "NO");
		Build.Add<PopupCancelButtonClick>(no, "objectToDisableOnClick", popup);
		GameObject vignette = Build.Object("QuitVignette", manager);
		Build.Add<UISprite>(vignette, "spriteName", "gb_vignette");
		popup.SetActiveRecursively(false);
		vignette.SetActiveRecursively(false);
		Build.Add<QuitGamePopupManager>(manager, "quitConfirmPopup", popup, "quitVignete", vignette);
	}

	// An NGUI button: a sprite with a collider for the taps and a label.
	static GameObject Button(GameObject parent, string name, string text) {
		GameObject button = Build.Object(name, parent);
		Build.Add<UISprite>(button, "spriteName", "gb_button");
		button.AddComponent<BoxCollider>();
		Build.Add<UILabel>(Build.Object("Label", button), "text", text);
		return button;
	}
}
