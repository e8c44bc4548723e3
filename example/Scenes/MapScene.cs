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

	// The map under the object tagged RootMapScene: the map plane (StaticMapView, tagged StaticMap through its
	// parent) with the player piece, the ghost markers, the marker popup and the radar pings; the HUD around it.
	// MarkerManager is made before StaticMapView, whose Start asks it for the venues at once.
	static void Map() {
		GameObject root = Build.Object("RootMapScene", null, GOTagDefines.ROOT_MAP_SCENE);
		GameObject cameraObject = Build.Object("Camera2D", root);
		cameraObject.transform.localPosition = new Vector3(0f, 0f, -1000f);
		Camera camera2D = cameraObject.AddComponent<Camera>();
		GameObject plane = Build.Object("MapPlane", root, GOTagDefines.STATIC_MAP_TAG);
		plane.AddComponent<MapPlaneBoundCheck>();
		GameObject markers = Build.Object("GhostLocations", plane);
		GameObject player = Build.Object("Player", plane);
		Build.Add<UISprite>(player, "spriteName", "gb_hq_player");
		Ping(plane, "RefreshPing", GOTagDefines.REFRESH_PING_COLLIDER_TAG, 1000f, 2000f);
		Ping(plane, "RecurringPing", GOTagDefines.RECURRING_PING_COLLIDER_TAG, 100f, 400f);
		GameObject battleResultData = Build.Object("BattleResultData", null, GOTagDefines.BATTLE_RESULT_DATA_TAG);
		Build.Add<BattleResultData>(battleResultData,
			"keys", new object[] { "Photos Taken", "Overheat Count", "Did Overheat", "Is Go To Location Challenge", "ACCURACY", "Time Taken Seconds", "Battle Category Location" },
			"defaultValues", new object[] { "0", "0", "false", "false", "0", "0", "None" });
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
		Build.Add<UISprite>(Build.Object("Cover", overlay), "spriteName", "gb_loading_bg");
		Build.Add<UILabel>(Build.Object("Loading", overlay), "text", "LOADING...");
		GameObject missions = Build.Object("MissionPullDown", root);
		// The plane is as many units across as the map image has pixels (StaticMapView's size, 640).
		GameObject map = Build.Object("Map", plane);
		map.transform.localScale = new Vector3(640f, 640f, 1f);
		map.AddComponent<MeshRenderer>();
		StaticMapView view = Build.Add<StaticMapView>(map, "camera2D", camera2D, "playerGO", player, "markerManager", manager,
			"loadingOverlay", overlay.AddComponent<LoadingOverlay>(), "newsScroller", news, "missionBouncer", Build.Add<BounceScript>(missions, "enabled", false));
		Build.Set(manager, "mapView", view);
		MapControls(root);
		Waves(root);
		StayPuft(root, plane);
		GameObject offline = Build.Object("OfflineIndicator", root);
		Build.Add<UISprite>(offline, "spriteName", "gb_hq_offline");
		Label(offline, "Label", "OFFLINE MODE");
		Build.Add<ToggleActiveForOffline>(offline, "enabledWhenOffline", true);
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
		Build.Add<CallOnClick>(Button(box, "FightNowButton", "FIGHT NOW"), "target", markerManager, "functionName", "FightNowClicked");
		return Build.Add<PopupScript>(popup, "venueLabel", Label(box, "Venue", ""), "ghostDifficultyLabel", Label(box, "Level", ""),
			"ghostNameLabel", Label(box, "GhostName", ""), "rightButton", enRoute, "mapPlane", plane, "arrow", arrow, "box", box);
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
		Button(root, "ZoomInButton", "+").AddComponent<ZoomInButtonClick>();
		Button(root, "ZoomOutButton", "-").AddComponent<ZoomOutButtonClick>();
		Button(root, "CenterButton", "CENTER").AddComponent<CenterToPositionClick>();
		GameObject tutorial = Build.Object("MapTutorial", root);
		GameObject popup = Build.Object("MapTutorialPopup", tutorial);
		Build.Add<UISprite>(popup, "spriteName", "gb_popup_bg");
		Label(popup, "Text", "Ghosts are haunting the places around you. Bust every ghost of the wave to earn its reward!");
		Build.Add<CallOnClick>(Button(popup, "MapTutorialOkButton", "OK"), "target", tutorial, "functionName", "CloseMapTutorial");
		popup.SetActiveRecursively(false);
		Build.Add<MapTutorialManager>(tutorial, "popup", popup);
	}

	// The wave's progress circle with its collect button (shown once every ghost of the wave is caught), and the
	// wave's number and progress labels.
	static void Waves(GameObject root) {
		GameObject circle = Build.Object("WaveProgressCircle", root);
		circle.AddComponent<MeshRenderer>();
		GameObject collect = Button(circle, "CollectRewardButton", "COLLECT");
		collect.AddComponent<WaveCollectReward>();
		collect.SetActiveRecursively(false);
		GameObject indicator = Build.Object("LifebarIndicator", circle);
		Build.Add<UISprite>(indicator, "spriteName", "gb_hq_lifebarindicator");
		Build.Add<WaveProgressCircle>(circle, "collectRewardGO", collect, "lifebarIndicatorTransform", indicator.transform);
		Label(root, "WaveNumber", "").gameObject.AddComponent<WaveNumberLabel>();
		Label(root, "WaveProgress", "").gameObject.AddComponent<WaveProgressLabel>();
	}

	// The boss: its button, which slides in when the map is ready and shows "fight now" or the countdown (locked
	// until its wave), the boss walking its paths over the map, and the two popups a tap on a waiting boss opens.
	static void StayPuft(GameObject root, GameObject plane) {
		GameObject button = Build.Object("StayPuftButton", root);
		button.transform.localPosition = new Vector3(600f, -250f, 0f);
		BoxCollider collider = button.AddComponent<BoxCollider>();
		TweenPosition slide = Build.Add<TweenPosition>(button, "from", new Vector3(600f, -250f, 0f), "to", new Vector3(380f, -250f, 0f),
			"duration", 0.5f, "eventReceiver", button, "callWhenFinished", "TweenPositionDone");
		slide.enabled = false;
		UISprite active = Build.Add<UISprite>(Build.Object("Active", button), "spriteName", "gb_hq_staypuft");
		active.enabled = false;
		UISprite disabled = Build.Add<UISprite>(Build.Object("Locked", button), "spriteName", "gb_hq_staypuft_locked");
		UILabel fightNow = Label(button, "FightNow", "FIGHT NOW!");
		fightNow.enabled = false;
		GameObject timer = Build.Object("Timer", button);
		Build.Add<StayPuftMapTimerLabelManager>(timer, "hoursLabel", Label(timer, "Hours", "00"), "minutesLabel", Label(timer, "Minutes", "00"),
			"secondsLabel", Label(timer, "Seconds", "00"));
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
			GameObject point = Build.Object("Point" + i, path);
			point.transform.localPosition = new Vector3(xy[2 * i], xy[2 * i + 1], 0f);
			points[i] = point.transform;
		}
		return Build.Add<StayPuftPathControlPoints>(path, "controlPoints", points);
	}

	// A boss popup, hidden until StayPuftPopupManager shows it, closed by its OK button.
	static GameObject BossPopup(GameObject parent, string name, string text) {
		GameObject popup = Build.Object(name, parent);
		Build.Add<UISprite>(popup, "spriteName", "gb_popup_bg");
		Label(popup, "Text", text);
		Build.Add<PopupCancelButtonClick>(Button(popup, name + "OkButton", "OK"), "objectToDisableOnClick", popup);
		popup.SetActiveRecursively(false);
		return popup;
	}

	static UILabel Label(GameObject parent, string name, string text) {
		return Build.Add<UILabel>(Build.Object(name, parent), "text", text);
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
