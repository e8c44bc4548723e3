// The map scene (MapScene), reached from the HQ loader: the cover is lifted by the persistent managers, so the
// scene holds what the map's own scripts look up: the quit popup that the Back key opens, and the map with the
// wave's ghost markers, their popup, the wave's reward and the boss.
using UnityEngine;

public static class MapScene {
	[Scene("MapScene")]
	static void Load() {
		QuitPopup();
		Map();
		HeadquartersButtons();
		MapSceneDebugPanel.Create();
	}

	// The way to the headquarters' screens: equipment, profile, calls and gallery (SceneChangeButton, on press; the
	// gallery's "new" badge shows while captured ghosts are unseen) and settings (GoToSettingButton).
	static void HeadquartersButtons() {
		GameObject menu = Build.Object("HeadquartersMenu");
		Build.Add<SceneChangeButton>(Button("EquipmentButton", menu, "EQUIPMENT"), "functionName", "TransitionToEquipment");
		Build.Add<SceneChangeButton>(Button("ProfileButton", menu, "PROFILE"), "functionName", "TransitionToProfile");
		Build.Add<SceneChangeButton>(Button("MissionsButton", menu, "CALLS"), "functionName", "TransitionToMissions");
		GameObject gallery = Button("GalleryButton", menu, "GALLERY");
		Build.Add<SceneChangeButton>(gallery, "functionName", "TransitionToGallery");
		Build.Label("NewGalleryArrow", gallery, "NEW").gameObject.AddComponent<NewGalleryArrow>();
		Button("SettingsButton", menu, "SETTINGS").AddComponent<GoToSettingButton>();
	}

	// QuitGamePopupManager: the confirm popup (hidden until Back) with its YES button queuing the quit event and
	// its NO button hiding it again, and the vignette shown while the game quits.
	static void QuitPopup() {
		GameObject manager = Build.Object("QuitGamePopup");
		GameObject popup = Build.Object("QuitConfirmPopup", manager);
		Build.Add<UISprite>(popup, "spriteName", "gb_popup_bg");
		Build.Label("QuitQuestion", popup, "ARE YOU SURE YOU WANT TO QUIT?");
		GameObject yes = Button("QuitYesButton", popup, "YES");
		Build.Add<EventOnClick>(yes, "eventName", BRATEVELEventDefines.QUIT_GAME);
		GameObject no = Button("QuitNoButton", popup, "NO");
		Build.Add<PopupCancelButtonClick>(no, "objectToDisableOnClick", popup);
		GameObject vignette = Build.Object("QuitVignette", manager);
		Build.Add<UISprite>(vignette, "spriteName", "gb_vignette");
		popup.SetActiveRecursively(false);
		vignette.SetActiveRecursively(false);
		Build.Add<QuitGamePopupManager>(manager, "quitConfirmPopup", popup, "quitVignete", vignette);
	}

	// The map under the object tagged RootMapScene: the map plane (StaticMapView, tagged StaticMap through its
	// parent) with the player piece, the ghost markers, the marker popup and the radar pings; the HUD around it.
	// MarkerManager is made before StaticMapView, whose Start asks it for the venues at once.
	static void Map() {
		GameObject root = Build.Object("RootMapScene", null, GOTagDefines.ROOT_MAP_SCENE);
		GameObject cameraObject = Build.At("Camera2D", root, new Vector3(0f, 0f, -1000f));
		Camera camera2D = cameraObject.AddComponent<Camera>();
		GameObject plane = Build.Object("MapPlane", root, GOTagDefines.STATIC_MAP_TAG);
		plane.AddComponent<MapPlaneBoundCheck>();
		GameObject markers = Build.Object("GhostLocations", plane);
		GameObject player = Build.Object("Player", plane);
		Build.Add<UISprite>(player, "spriteName", "gb_hq_player");
		Ping(plane, "RefreshPing", GOTagDefines.REFRESH_PING_COLLIDER_TAG, 1000f, 2000f);
		Ping(plane, "RecurringPing", GOTagDefines.RECURRING_PING_COLLIDER_TAG, 100f, 400f);
		ResultData();
		Build.Add<MapDataManager>(Build.Object("MapDataManager", root),
			"foursquareKeys", new object[] { new MapDataManager.FoursquareContainer { clientID = "YOUR_CLIENT_ID", clientSecret = "YOUR_CLIENT_SECRET" } });
		NewsScroller news = Build.Add<NewsScroller>(Build.Object("NewsTicker", root),
			"newsLabelPrefab", Resources.Load("Map/NewsLabel"),
			"fillerNewsList", new object[] { "Paranormal activity on the rise downtown", "Slime reported in the subway", "City hall denies ghost problem" },
			"headlineTemplates", new object[] { "Strange noises heard at [location]", "Apparition seen near [location]", "[location] closed after haunting" });
		GameObject markerManager = Build.Object("MarkerManager", root);
		MarkerManager manager = Build.Add<MarkerManager>(markerManager,
			"popUp", Popup(plane, markerManager), "mapMarkerParent", markers, "ghostLocationParent", markers.transform,
			"ghostLocationPrefab", Resources.Load("Map/GhostMarker"), "newsScroller", news);
		GameObject overlay = Build.Object("LoadingOverlay", root);
		Build.Sprite("Cover", overlay, "gb_loading_bg");
		Build.Label("Loading", overlay, "LOADING...");
		GameObject missions = MissionPullDown(root);
		// The plane is as many units across as the map image has pixels (StaticMapView's size, 640).
		GameObject map = Build.Object("Map", plane);
		map.transform.localScale = new Vector3(640f, 640f, 1f);
		map.AddComponent<MeshRenderer>();
		StaticMapView view = Build.Add<StaticMapView>(map, "camera2D", camera2D, "playerGO", player, "markerManager", manager,
			"loadingOverlay", overlay.AddComponent<LoadingOverlay>(), "newsScroller", news, "missionBouncer", Build.Add<BounceScript>(missions, "initialVelocity", 300f, "acceleration", -1500f, "enabled", false));
		Build.Set(manager, "mapView", view);
		MapControls(root);
		Waves(root);
		StayPuft(root, plane);
		GameObject offline = Build.Object("OfflineIndicator", root);
		Build.Add<UISprite>(offline, "spriteName", "gb_hq_offline");
		Build.Label("Label", offline, "OFFLINE MODE");
		Build.Add<ToggleActiveForOffline>(offline, "enabledWhenOffline", true);
	}

	// The tracked calls' pull-down (PullDownPane, dragged down from the top of the screen): its grip, the "new" grip
	// that shows, with the pane bouncing once the map is ready, when the tracked calls have changed, and the three
	// tracked calls (MissionPane).
	static GameObject MissionPullDown(GameObject root) {
		GameObject pane = Build.At("MissionPullDown", root, new Vector3(0f, 600f, 0f));
		Build.Set(pane.AddComponent<BoxCollider>(), "size", new Vector3(700f, 640f, 1f));
		object[] cells = new object[3];
		for (int i = 0; i < cells.Length; i++) {
			GameObject cell = MissionCellPrefab.Cell(pane, "TrackedCall" + (i + 1));
			cell.transform.localPosition = new Vector3(0f, 180f - 180f * i, 0f);
			cells[i] = cell.GetComponent<MissionCell>();
		}
		Build.Add<MissionPane>(pane, "cells", cells);
		GameObject grip = Build.Object("Grip", pane);
		Build.Add<UISprite>(grip, "spriteName", "gb_hq_pulldown");
		GameObject newGrip = Build.Object("NewCallsGrip", pane);
		Build.Add<UISprite>(newGrip, "spriteName", "gb_hq_pulldown_new");
		Build.Label("Label", newGrip, "NEW CALLS");
		Build.Add<PullDownPane>(pane, "listeners", new object[0], "normalGrip", grip, "updatedGrip", newGrip);
		return pane;
	}

	// The data the battle and the results after it read (BattleResultData); the tutorial battle, which no map comes
	// before, makes its own.
	public static void ResultData() {
		Build.Add<BattleResultData>(Build.Object("BattleResultData", null, GOTagDefines.BATTLE_RESULT_DATA_TAG),
			"keys", new object[] { "Photos Taken", "Overheat Count", "Did Overheat", "Is Go To Location Challenge", "ACCURACY", "Time Taken Seconds", "Battle Category Location" },
			"defaultValues", new object[] { "0", "0", "false", "false", "0", "0", "None" });
	}

	// A radar ping: a trigger sphere that RefreshPingScript grows over the map once the markers are placed.
	static void Ping(GameObject parent, string name, string tag, float velocity, float acceleration) {
		GameObject ping = Build.Object(name, parent, tag);
		ping.transform.localScale = new Vector3(0f, 0f, 1f);
		Build.Add<SphereCollider>(ping, "isTrigger", true, "enabled", false);
		Build.Add<RefreshPingScript>(ping, "initialVelocity", velocity, "acceleration", acceleration);
	}

	// The marker popup: venue, level and ghost name, the en-route/cancel button and the fight-now button, both
	// sending to MarkerManager.
	static PopupScript Popup(GameObject plane, GameObject markerManager) {
		GameObject popup = Build.Object("MarkerPopup", plane);
		GameObject box = Build.Object("Box", popup);
		Build.Add<UISprite>(box, "spriteName", "gb_hq_popup");
		GameObject arrow = Build.Object("Arrow", popup);
		Build.Add<UISprite>(arrow, "spriteName", "gb_hq_popuparrow");
		GameObject enRoute = Build.Object("EnRouteButton", box);
		Build.Add<UISprite>(enRoute, "spriteName", "gb_hq_enroutebutton");
		enRoute.AddComponent<BoxCollider>();
		Build.Add<CallOnClick>(enRoute, "target", markerManager, "functionName", "LocationButtonClicked");
		Build.Add<CallOnClick>(Button("FightNowButton", box, "FIGHT NOW"), "target", markerManager, "functionName", "FightNowClicked");
		return Build.Add<PopupScript>(popup, "venueLabel", Build.Label("Venue", box), "ghostDifficultyLabel", Build.Label("Level", box),
			"ghostNameLabel", Build.Label("GhostName", box), "rightButton", enRoute, "mapPlane", plane, "arrow", arrow, "box", box);
	}

	// Zoom (the rotating menu and the two buttons), recentre, and the first-visit tutorial popup closed by its
	// OK button.
	static void MapControls(GameObject root) {
		GameObject zoomMenu = Build.Object("ZoomMenu", root);
		zoomMenu.AddComponent<BoxCollider>();
		GameObject spinner = Build.Object("Spinner", zoomMenu);
		GameObject plus = Build.Object("ZoomPlus", spinner);
		Build.Add<UISprite>(plus, "spriteName", "gb_hq_zoomin");
		GameObject minus = Build.Object("ZoomMinus", spinner);
		Build.Add<UISprite>(minus, "spriteName", "gb_hq_zoomout");
		Build.Add<ZoomMenuHandler>(zoomMenu, "buttons", new object[] { plus, minus });
		Build.Add<RotatingMenu>(zoomMenu, "spinner", spinner, "numberOfItems", 2, "selectionListeners", new object[] { zoomMenu });
		Button("ZoomInButton", root, "+").AddComponent<ZoomInButtonClick>();
		Button("ZoomOutButton", root, "-").AddComponent<ZoomOutButtonClick>();
		Button("CenterButton", root, "CENTER").AddComponent<CenterToPositionClick>();
		GameObject tutorial = Build.Object("MapTutorial", root);
		GameObject popup = Build.Object("MapTutorialPopup", tutorial);
		Build.Add<UISprite>(popup, "spriteName", "gb_popup_bg");
		Build.Label("Text", popup, "Ghosts are haunting the places around you. Bust every ghost of the wave to earn its reward!");
		Build.Add<CallOnClick>(Button("MapTutorialOkButton", popup, "OK"), "target", tutorial, "functionName", "CloseMapTutorial");
		popup.SetActiveRecursively(false);
		Build.Add<MapTutorialManager>(tutorial, "popup", popup);
	}

	// The wave's progress circle with its collect button (shown once every ghost of the wave is caught), and the
	// wave's number and progress labels.
	static void Waves(GameObject root) {
		GameObject circle = Build.Object("WaveProgressCircle", root);
		circle.AddComponent<MeshRenderer>();
		GameObject collect = Button("CollectRewardButton", circle, "COLLECT");
		collect.AddComponent<WaveCollectReward>();
		collect.SetActiveRecursively(false);
		GameObject indicator = Build.Object("LifebarIndicator", circle);
		Build.Add<UISprite>(indicator, "spriteName", "gb_hq_lifebarindicator");
		Build.Add<WaveProgressCircle>(circle, "collectRewardGO", collect, "lifebarIndicatorTransform", indicator.transform);
		Build.Label("WaveNumber", root).gameObject.AddComponent<WaveNumberLabel>();
		Build.Label("WaveProgress", root).gameObject.AddComponent<WaveProgressLabel>();
	}

	// The boss: its button, which slides in when the map is ready and shows "fight now" or the countdown (locked
	// until its wave), the boss walking its paths over the map, and the two popups a tap on a waiting boss opens.
	static void StayPuft(GameObject root, GameObject plane) {
		GameObject button = Build.At("StayPuftButton", root, new Vector3(600f, -250f, 0f));
		BoxCollider collider = button.AddComponent<BoxCollider>();
		TweenPosition slide = Build.Add<TweenPosition>(button, "from", new Vector3(600f, -250f, 0f), "to", new Vector3(380f, -250f, 0f),
			"duration", 0.5f, "eventReceiver", button, "callWhenFinished", "TweenPositionDone");
		slide.enabled = false;
		UISprite active = Build.Sprite("Active", button, "gb_hq_staypuft");
		active.enabled = false;
		UISprite disabled = Build.Sprite("Locked", button, "gb_hq_staypuft_locked");
		UILabel fightNow = Build.Label("FightNow", button, "FIGHT NOW!");
		fightNow.enabled = false;
		GameObject timer = Build.Object("Timer", button);
		Build.Add<StayPuftMapTimerLabelManager>(timer, "hoursLabel", Build.Label("Hours", timer, "00"), "minutesLabel", Build.Label("Minutes", timer, "00"),
			"secondsLabel", Build.Label("Seconds", timer, "00"));
		timer.SetActiveRecursively(false);
		Build.Add<StayPuftMapCollider>(button, "activeSprite", active, "disabledSprite", disabled, "fightNowLabel", fightNow,
			"timerLabelParent", timer, "myCollider", collider, "tweenPosition", slide);

		GameObject walker = Build.Object("StayPuftWalker", plane);
		Build.Add<UISprite>(walker, "spriteName", "gb_hq_staypuft_walk");
		Build.Add<StayPuftMapAI>(walker, "pathArray", new object[] {
			Path(plane, "StayPuftPathA", -300f, -200f, -100f, 250f, 200f, 300f, 350f, -100f),
			Path(plane, "StayPuftPathB", 350f, -100f, 150f, -350f, -150f, -300f, -300f, -200f) });

		GameObject popups = Build.Object("StayPuftPopups", root);
		Build.Add<StayPuftPopupManager>(popups, "stayPuftPopupTimer", BossPopup(popups, "StayPuftTimerPopup", "The giant ghost is regaining its strength. Come back when the countdown ends!"),
			"stayPuftPopupLocked", BossPopup(popups, "StayPuftLockedPopup", "The giant ghost is still far away. Complete more waves to face it!"));
	}

	// One path of the boss: four control points (x, y pairs) on the map.
	static StayPuftPathControlPoints Path(GameObject plane, string name, params float[] xy) {
		GameObject path = Build.Object(name, plane);
		object[] points = new object[4];
		for (int i = 0; i < 4; i++) {
			points[i] = Build.At("Point" + i, path, new Vector3(xy[2 * i], xy[2 * i + 1], 0f)).transform;
		}
		return Build.Add<StayPuftPathControlPoints>(path, "controlPoints", points);
	}

	// A boss popup, hidden until StayPuftPopupManager shows it, closed by its OK button.
	static GameObject BossPopup(GameObject parent, string name, string text) {
		GameObject popup = Build.Object(name, parent);
		Build.Add<UISprite>(popup, "spriteName", "gb_popup_bg");
		Build.Label("Text", popup, text);
		Build.Add<PopupCancelButtonClick>(Button(name + "OkButton", popup, "OK"), "objectToDisableOnClick", popup);
		popup.SetActiveRecursively(false);
		return popup;
	}

	// The map's buttons also show the button sprite.
	static GameObject Button(string name, GameObject parent, string text) {
		GameObject button = Build.Button(name, parent, text);
		Build.Add<UISprite>(button, "spriteName", "gb_button");
		return button;
	}
}
