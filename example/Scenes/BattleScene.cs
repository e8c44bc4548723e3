// BattleScene: the ghost battle. The ghost itself is spawned by the persistent GhostManager from
// Resources "Ghosts/<name>" (example/Prefabs). Shared<...>() builds what every battle scene holds, so the
// tutorial battle can build on it with its own root, lock-on and gun scripts.
//
// Layout (the camera looks along +z when the device is held upright, `aim 90 0 90`):
//   RootBattle (tag RootBattle, root script)            at the origin: a throwing ghost is put under it
//     UI                                                 far from the battle world, so no ray or trigger meets it
//       HUD: PauseButton, RecalibrationButton, PlayerHealth(+Slider), GhostHealth(+Slider), GhostName, PlayerName, TrapTimer
//       Battle UI: OverheatSlider, BeamButton (fire, reticle, the overheat smoke, sparks and flare, the
//         OVERHEATED sign), TrapBar, TrapButton (SwipeHint), PowerUps (PowerupUIManager; one button per power-up,
//         named like the power-up, with its Count), CameraButton, PictureTaken, IntroSkip
//       GhostBattleIndicator, RedEdgeSprite, AttackSprite, EffectsGUIManager, TiltIconManager, TrapBeamGlow,
//       FullScreenTransition, PauseMenu (PausedLabel, ResumeButton, QuitToHQButton)
//   BattleAudioManager
//   Main Scene (tag MainScene): the battle world the ghost joins at calibration; Trap (TrapFX, LightningUPBeam,
//     TrapCone), TrapSlided
//   CameraRig (GyroManager)
//     Main Camera: CalibrationCollider, LockOnManager, ChargeCameraOffset, ProjectileTargetOffset,
//       GunBeamSceneParent (GunBeamStats, PretrapTransform, BeamSystem, StunBeamSystem, OrangeEmitterEndPoint),
//       FX_Target_Sparks, FX_Stun_Sparks, Collateral_Damage, ARCamera (CameraFeed), ProtonBombManager
//       (ProtonBombBurst, ProtonBomb, start and end points, ProtonBombExplosion)
using System.Collections.Generic;
using UnityEngine;

public static class BattleScene {
	// The power-ups' names as PlayerStats and PurchasableManager know them, with their buttons' scripts.
	private static readonly string[] PowerUpNames = { "Health", "DoubleDamage", "Stun", "Bomb" };
	private static readonly System.Type[] PowerUpScripts = { typeof(PowerUpHealthPack), typeof(PowerUp2XDamage),
		typeof(PowerupStasisBeam), typeof(PowerupProtonBomb) };

	// Names a power-up count's PowerUpTracker once it is awake, as its UtilName shows the count at once.
	private class PowerUpCount : MonoBehaviour {
		public string utilName;

		void Start() {
			GetComponent<PowerUpTracker>().UtilName = utilName;
		}
	}

	// What the other battle scenes add their own objects to.
	public class Parts {
		public GameObject Root;         // RootBattle
		public GameObject Ui;           // the UI root under RootBattle
		public GameObject BattleUi;     // "Battle UI"
		public GameObject MainScene;    // the battle world
		public GameObject Camera;       // the main camera
		public GameObject Calibration;  // the CalibrationCollider (the script is on the tagged object)
	}

	[Scene("BattleScene")]
	private static void Create() {
		Shared<RootBattleScript, LockOnManager, GunBeamManager>();
	}

	public static Parts Shared<TRoot, TLockOn, TGun>() where TRoot : RootBattleScript where TLockOn : LockOnManager
		where TGun : GunBeamManager {
		Parts parts = new Parts();
		// RootBattle first: its Start runs every Init, and MobileCameraManager's Start reads its pause button.
		parts.Root = Build.Object("RootBattle", null, GOTagDefines.ROOT_BATTLE_TAG);
		parts.Root.AddComponent<TRoot>();
		parts.Ui = Build.Object("UI", parts.Root);
		parts.BattleUi = BattleUi(parts.Ui, Hud(parts.Ui));
		Overlays(parts.Ui);

		BattleSounds(Build.Object("BattleAudioManager", null, GOTagDefines.BATTLE_AUDIO_MANAGER));

		parts.MainScene = Build.Object(GONameDefines.MAIN_SCENE, null, GOTagDefines.MAIN_SCENE);
		Trap(parts.MainScene);

		GameObject rig = Build.Object("CameraRig");
		rig.AddComponent<GyroManager>();
		parts.Camera = Build.Object("Main Camera", rig, GOTagDefines.MAIN_CAMERA_TAG);
		parts.Camera.AddComponent<Camera>();
		parts.Camera.AddComponent<GhostIntroNoiseController>();
		Build.Set(parts.MainScene.AddComponent<MainScene>(), "cameraToFollow", parts.Camera);
		// A thin box along the view out to where the ghost waits (40 ahead): it meets the ghost only once the view is on
		// it; rays pass through it.
		parts.Calibration = Build.At("CalibrationCollider", parts.Camera, Vector3.zero, GOTagDefines.CALIBRATION_COLLIDER_TAG);
		parts.Calibration.layer = 2;
		parts.Calibration.AddComponent<CalibrationCollider>();
		Build.Add<BoxCollider>(parts.Calibration, "isTrigger", true, "center", new Vector3(0f, 0f, 40f), "size", new Vector3(2f, 2f, 40f));
		Build.Object("LockOnManager", parts.Camera, GOTagDefines.LOCK_ON_MANAGER_TAG).AddComponent<TLockOn>().enabled = false;
		Build.At("ChargeCameraOffset", parts.Camera, new Vector3(0f, 0f, 6f), GOTagDefines.CHARGE_CAMERA_OFFSET);
		Build.At("ProjectileTargetOffset", parts.Camera, new Vector3(0f, -1f, 4f), GOTagDefines.PROJECTILE_TARGET_OFFSET_TAG);
		Gun<TGun>(parts.Camera);
		ArCamera(parts.Camera);
		ProtonBomb(parts.Camera);
		// Moved last, as a new child keeps its world place.
		parts.Ui.transform.localPosition = new Vector3(10000f, 10000f, 10000f);
		return parts;
	}

	private static GameObject Hud(GameObject ui) {
		GameObject hud = Build.Object("HUD", ui);
		Build.Object("PauseButton", hud).AddComponent<PauseButton>().gameObject.AddComponent<BoxCollider>();
		Build.Object("RecalibrationButton", hud).AddComponent<RecalibrationButton>().gameObject.AddComponent<BoxCollider>();
		Health("Player", hud, GOTagDefines.PLAYER_TAG);
		Health("Ghost", hud, GOTagDefines.DIFFICULTY_OBJECT_TAG);
		GameObject ghostName = Build.Object("GhostName", hud, GOTagDefines.NAME_LABEL);
		Build.Add<GhostNameLabel>(ghostName, "nameLabel", ghostName.AddComponent<UILabel>());
		GameObject playerName = Build.Object("PlayerName", hud, GOTagDefines.NAME_LABEL);
		Build.Add<PlayerNameLabel>(playerName, "nameLabel", playerName.AddComponent<UILabel>());
		// The countdown shows once the trap phase starts.
		GameObject trapTimer = Build.Object("TrapTimer", hud, GOTagDefines.TRAP_TIMER);
		trapTimer.AddComponent<UILabel>().enabled = false;
		trapTimer.AddComponent<TrapTimer>();
		return hud;
	}

	// A health number and bar of the CommonStats on the object tagged statsTag.
	private static void Health(string who, GameObject parent, string statsTag) {
		Build.Label(who + "Health", parent).gameObject.AddComponent<HealthLabel>().statsTag = statsTag;
		GameObject bar = Build.Object(who + "HealthSlider", parent);
		Build.Add<HealthSlider>(bar, "sliderScript", Build.Add<UISlider>(bar, "mFullSize", new Vector2(200f, 20f)),
			"thumb", Build.Sprite("Thumb", bar), "healthBarAnimSpeed", 1f).statsTag = statsTag;
	}

	private static GameObject BattleUi(GameObject ui, GameObject hud) {
		GameObject battleUi = Build.Object(GONameDefines.BATTLE_UI_NAME, ui);
		// The overheat bar looks up the fire button before the button hides itself in its Start.
		Build.Object("OverheatSlider", battleUi).AddComponent<UISlider>().gameObject.AddComponent<OverheatSlider>();
		GameObject beam = Build.Object("BeamButton", battleUi);
		beam.AddComponent<BoxCollider>();
		GameObject overheat = Build.Object("OverheatEffect", beam);
		GameObject smoke = Build.Object("OverheatSmoke", overheat);
		Build.Add<OverheatEffectSmoke>(smoke, "smokeSystem", smoke.AddComponent<ParticleSystem>());
		GameObject sparks = Build.Object("OverheatSparks", overheat);
		Build.Add<OverheatEffectSparks>(sparks, "sparkSystem", sparks.AddComponent<ParticleSystem>(), "overheatTimeRemain", 0.5f);
		GameObject flare = Build.Object("OverheatFlare", overheat);
		Build.Add<OverheatAnimationEffect>(flare, "flare", flare.AddComponent<LensFlare>(), "sprayParticles", Build.Object("OverheatSpray", flare));
		GameObject sign = Build.Object("OverheatSign", beam);
		Build.Add<UILabel>(sign, "text", "OVERHEATED");
		Build.Add<BeamButtonClick>(beam, "fireButton", Build.Sprite("Fire", beam), "reticleSprite", Build.Sprite("Reticle", beam),
			"overheatEffectParent", overheat, "overheatSign", sign);

		GameObject trapBar = Build.Object("TrapBar", battleUi);
		GameObject activeBar = Build.Object("TrapBarActive", trapBar);
		activeBar.AddComponent<UISlicedSprite>();
		Build.Add<TrapBarActivator>(trapBar, "trapBarInActive", Build.Sprite("TrapBarInactive", trapBar).gameObject,
			"trapBarActive", activeBar, "glowBar", Build.Sprite("GlowBar", trapBar).gameObject);
		GameObject trap = Build.Object("TrapButton", battleUi);
		GameObject frame = Build.Object("TrapButtonFrame", trap);
		frame.AddComponent<UISlicedSprite>();
		GameObject hint = Build.Object("SwipeHint", trap);
		Build.Add<UILabel>(hint, "text", "SWIPE TO THROW THE TRAP");
		Build.Add<TrapButtonClick>(trap, "trapButtonParent", frame, "trapTutorialParent", hint, "boxCollider", trap.AddComponent<BoxCollider>(),
			"trapIconGO", Hidden(Build.Sprite("TrapIcon", trap)), "traplight1GO", Hidden(Build.Sprite("TrapLight1", trap)),
			"trapLight2GO", Hidden(Build.Sprite("TrapLight2", trap)), "traplight3GO", Hidden(Build.Sprite("TrapLight3", trap)));

		// The power-ups show once the intro is over, the unlocked ones only.
		GameObject powerUps = Build.Object("PowerUps", battleUi);
		object[] buttons = new object[PowerUpNames.Length];
		for (int i = 0; i < buttons.Length; i++) {
			GameObject button = Build.Object(PowerUpNames[i], powerUps);
			Build.Set(button.AddComponent(PowerUpScripts[i]), "powerupName", PowerUpNames[i], "powerupSprite", Build.Sprite("Icon", button));
			button.AddComponent<BoxCollider>();
			GameObject count = Build.Object("Count", button);
			count.AddComponent<UILabel>();
			count.AddComponent<PowerUpTracker>();
			count.AddComponent<PowerUpCount>().utilName = PowerUpNames[i];
			buttons[i] = Hidden(button.transform);
		}
		Build.Add<PowerupUIManager>(powerUps, "activePowerupGOArray", buttons);

		GameObject picture = Build.Object("PictureTaken", battleUi);
		Build.Add<PictureTakingAnimation>(picture, "label", Build.Add<UILabel>(picture, "mColor", Color.clear));
		GameObject camera = Build.Object("CameraButton", battleUi);
		camera.AddComponent<BoxCollider>();
		Build.Add<CameraButtonClick>(camera, "pictureAnim", picture.GetComponent<PictureTakingAnimation>(),
			"gameObjectsToDisableOnShot", new object[] { hud, camera });
		GameObject skip = Build.Object("IntroSkip", battleUi);
		Build.Add<IntroSkipClick>(skip, "boxCollider", skip.AddComponent<BoxCollider>());
		return battleUi;
	}

	private static void Overlays(GameObject ui) {
		GameObject indicator = Build.Object("GhostBattleIndicator", ui, GOTagDefines.GHOST_BATTLE_INDICATOR);
		GameObject ghostSpriteParent = Build.Object("GhostSpriteParent", indicator);
		Build.Add<GhostBattleIndicator>(indicator, "arrowIndicator", Build.Sprite("Arrow", Build.Object("ArrowPivot", indicator)),
			"ghostSprite", Build.Sprite("GhostSprite", ghostSpriteParent).gameObject, "ghostSpriteParent", ghostSpriteParent,
			"screenTopBound", 280f, "screenBottomBound", -280f, "screenLeftBound", -440f, "screenRightBound", 440f);
		GameObject redEdge = Build.Object("RedEdgeSprite", ui, GOTagDefines.RED_EDGE_SPRITE);
		object[] edges = new object[4];
		for (int i = 0; i < edges.Length; i++) {
			edges[i] = Build.Sprite("Edge" + i, redEdge);
			((UISprite)edges[i]).enabled = false;
		}
		Build.Add<RedEdgeImpactManager>(redEdge, "redEdgeSprites", edges);
		Build.Object("AttackSprite", ui, GOTagDefines.ATTACK_SPRITE_TAG).AddComponent<AttackSpriteAnimManager>();
		Build.Object("EffectsGUIManager", ui, GOTagDefines.EFFECTS_GUI_MANAGER_TAG).AddComponent<EffectsGUIManager>();
		GameObject tilt = Build.Object("TiltIconManager", ui, GOTagDefines.TILT_ICON_MANAGER);
		Build.Add<TiltIconManager>(tilt, "iconLeftTilt", Build.Sprite("TiltLeft", tilt), "iconRightTilt", Build.Sprite("TiltRight", tilt),
			"iconDefaultTilt", Build.Sprite("TiltDefault", tilt));
		GameObject glow = Build.Object("TrapBeamGlow", ui);
		Build.Add<TrapBeamGlowManager>(glow, "leftGlow", Glow("LeftGlow", glow), "rightGlow", Glow("RightGlow", glow));
		GameObject transition = Build.Object("FullScreenTransition", ui);
		GameObject fade = Hidden(Build.Sprite("Fade", transition));
		Build.Add<FullScreenTransition>(transition, "tweenColorComponent", fade.AddComponent<TweenColor>());

		// Its widgets and buttons are off until the battle is paused.
		GameObject pause = Build.Object("PauseMenu", ui, GOTagDefines.PAUSE_MENU_BATTLE);
		Build.Label("PausedLabel", pause, "PAUSED");
		GameObject resume = Build.Object("ResumeButton", pause);
		Build.Add<UILabel>(resume, "text", "RESUME");
		resume.AddComponent<ResumeButton>();
		resume.AddComponent<PauseButton>();
		resume.AddComponent<BoxCollider>();
		GameObject quit = Build.Object("QuitToHQButton", pause);
		Build.Add<UILabel>(quit, "text", "QUIT TO HQ");
		quit.AddComponent<QuitToHQButton>();
		quit.AddComponent<BoxCollider>();
		Build.Add<PauseMenu>(pause, "touchDisableCollider", pause.AddComponent<BoxCollider>());
	}

	// The trap, hidden by the ghost's Init until it is thrown; it slides out to TrapSlided and back as the
	// camera zooms, and the ghost is pulled into it in the Main Scene's space.
	private static void Trap(GameObject mainScene) {
		GameObject trap = Build.Object("Trap", mainScene, GOTagDefines.TRAP_TAG);
		Build.Add<BoxCollider>(trap, "isTrigger", true, "size", new Vector3(4f, 4f, 4f));
		Animation doors = trap.AddComponent<Animation>();
		Build.Object("TrapFX", trap, GOTagDefines.TRAP_FX_TAG);
		Build.Object(GONameDefines.LIGHTNING_BEAM, trap);
		GameObject cone = Build.At("TrapCone", trap, new Vector3(0f, 12f, 8f));
		cone.layer = 2;
		cone.AddComponent<TrapConeCollider>();
		Build.Add<BoxCollider>(cone, "isTrigger", true, "size", new Vector3(30f, 30f, 30f));
		Build.Add<TrapController>(trap, "trapSlidedTransform", Build.At("TrapSlided", mainScene, new Vector3(0f, -8f, 22f)).transform,
			"openAnimArray", new object[] { TrapClip(doors, "open") }, "closeAnimArray", new object[] { TrapClip(doors, "close") });
		trap.transform.localPosition = new Vector3(0f, -12f, 15f);
	}

	private static object TrapClip(Animation animation, string clip) {
		return Build.Nested(typeof(TrapController), "AnimClipWithNameStruct", "animationComponent", animation, "clipName", clip,
			"componentThatAnimates", animation.gameObject.AddComponent<ParticleSystem>());
	}

	// The battle's sounds: the music, the gun's, the trap's, the power-ups' and the boss's, and the ghosts' in each
	// voice (GhostManager's gender suffixes).
	private static void BattleSounds(GameObject go) {
		List<string> names = new List<string> { AudioManager.PRE_BATTLE_MUSIC_1, AudioManager.PRE_BATTLE_MUSIC_2,
			AudioManager.BATTLE_MUSIC, AudioManager.BEAM_SOUND_ON, AudioManager.BEAM_SOUND_ACTIVE, AudioManager.LOWER_GUN,
			AudioManager.PROTON_PACK_OVERHEAT, AudioManager.TRAP_OPEN, AudioManager.TRAP_LOOP, AudioManager.TRAP_CLOSE,
			AudioManager.STUN_BEAM, AudioManager.PROTON_BOMB, AudioManager.SLIME_HIT, AudioManager.PORTAL_OPEN,
			AudioManager.STAYPUFT_ATTACK, AudioManager.STAYPUFT_DIES, AudioManager.STAYPUFT_HIGH_HIT, AudioManager.STAYPUFT_LOW_HIT,
			AudioManager.STAYPUFT_IDLE_1, AudioManager.STAYPUFT_IDLE_2 };
		foreach (string voice in PreloadScene.Voices) {
			for (int i = 1; i <= 4; i++) {
				names.AddRange(new[] { AudioManager.GHOST_LAUGH + i + voice, AudioManager.GHOST_SHRIEK + i + voice, AudioManager.GHOST_DAMAGE + i + voice });
			}
			names.AddRange(new[] { AudioManager.GHOST_TAUNT_1 + voice, AudioManager.GHOST_TAUNT_2 + voice });
		}
		Sounds(go, names, 3);
	}

	// go's AudioManager with its sounds, one AudioSource (a blank clip) each on an object of its name; the first
	// musicCount are music.
	public static void Sounds(GameObject go, IList<string> names, int musicCount) {
		object[] sounds = new object[names.Count];
		for (int i = 0; i < sounds.Length; i++) {
			sounds[i] = Build.Nested(typeof(AudioManager), "GBAudioComponent", "name", names[i], "audioSource", Build.Object(names[i], go).AddComponent<AudioSource>(),
				"audioType", i < musicCount ? AudioManager.AudioType.MUSIC : AudioManager.AudioType.SFX);
		}
		Build.Add<AudioManager>(go, "audioComponentArray", sounds);
	}

	private static void Gun<TGun>(GameObject camera) where TGun : GunBeamManager {
		GameObject gun = Build.Object("GunBeamSceneParent", camera, GOTagDefines.GUN_BEAM_SCENE_PARENT);
		gun.AddComponent<ControlPointNoise>().enabled = false;
		gun.AddComponent<GunNoiseController>();
		Build.Object("GunBeamStats", gun).AddComponent<GunBeamStats>();
		Build.Add<TGun>(gun, "pretrapTransform", Build.At("PretrapTransform", gun, new Vector3(0f, 1f, 2f)).transform).enabled = false;
		Build.Object("BeamSystem", gun, GOTagDefines.BEAM_SYSTEM_TAG);
		Build.Object("StunBeamSystem", gun, GOTagDefines.STUN_BEAM_SYSTEM_TAG);
		Build.At("OrangeEmitterEndPoint", gun, new Vector3(0f, 0f, 30f), GOTagDefines.ORANGE_BEAM_END_POINT);
		Build.Object(GONameDefines.FX_GUN_SPARKS_NAME, camera).AddComponent<ParticleSystem>();
		Build.Object(GONameDefines.FX_STUN_SPARKS_NAME, camera).AddComponent<ParticleSystem>();
		GameObject collateral = Build.Object(GONameDefines.FX_COLLATERAL_SPARKS_NAME, camera);
		collateral.AddComponent<ParticleSystem>();
		collateral.AddComponent<CollateralSparkleManager>();
		gun.transform.localPosition = new Vector3(2f, -3f, 4f);
	}

	// The camera feed behind the battle, and the shake of the view when the ghost strikes.
	private static void ArCamera(GameObject camera) {
		GameObject ar = Build.Object("ARCamera", camera, GOTagDefines.AR_CAMERA);
		Build.Add<ARCameraNoiseController>(ar, "noise", ar.AddComponent<ControlPointNoise>());
		ar.GetComponent<ControlPointNoise>().enabled = false;
		GameObject feed = Build.At("CameraFeed", ar, new Vector3(0f, 0f, 100f));
		feed.AddComponent<MeshRenderer>();
		Build.Add<MobileCameraManager>(feed, "cameraAR", ar.AddComponent<Camera>(), "vignette", Build.Object("Vignette", feed));
	}

	private static void ProtonBomb(GameObject camera) {
		GameObject manager = Build.Object("ProtonBombManager", camera);
		GameObject burst = Build.Object("ProtonBombBurst", manager);
		GameObject bomb = Build.Object("ProtonBomb", manager);
		Build.Add<ProtonBomb>(bomb, "bombComponentsArray", new object[] { bomb.AddComponent<LensFlare>() });
		Build.Add<ProtonBombManager>(manager, "burst", Build.Add<ProtonBombBurst>(burst, "protonBombParticleSystem", burst.AddComponent<ParticleSystem>()),
			"bomb", bomb.GetComponent<ProtonBomb>(), "startPointTransform", Build.At("BombStart", manager, new Vector3(0f, -3f, 2f)).transform,
			"endPointTransform", Build.At("BombEnd", manager, new Vector3(0f, 0f, 35f)).transform);
		GameObject explosion = Build.Object("ProtonBombExplosion", manager);
		Build.Add<ProtonBombExplosion>(explosion, "myParticleSystem", explosion.AddComponent<ParticleSystem>(), "doesNotifyOnExplosionEnd", true);
	}

	private static GameObject Hidden(Component c) {
		c.gameObject.active = false;
		return c.gameObject;
	}

	private static GameObject Glow(string name, GameObject parent) {
		GameObject glow = Build.Object(name, parent);
		glow.AddComponent<MeshRenderer>().enabled = false;
		return glow;
	}
}
