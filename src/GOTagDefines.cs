/*
 * Unity tag strings for scene objects, gathered in one sealed class so that FindGameObjectWithTag
 * calls and tag checks share one spelling. Each value must match a tag defined in the project's
 * Tags and Layers settings, or lookups by it fail.
 */
using UnityEngine;

public sealed class GOTagDefines
{
    /// <summary>
    /// "Player" is one of Unity's built-in tags.
    /// </summary>
    public static readonly string PLAYER_TAG = "Player";

    public static readonly string PORTAL_TAG = "Portal";

    public static readonly string LOCK_ON_MANAGER_TAG = "LockOnManager";

    public static readonly string GHOST_TAG = "Ghost";

    public static readonly string GHOST_PLANE_TAG = "GhostPlane";

    public static readonly string GHOST_COLLIDER_TAG = "GhostCollider";

    public static readonly string GHOST_SPARKLE_COLLIDER_TAG = "GhostSparkleCollider";

    public static readonly string PROJECTILE_TAG = "Projectile";

    public static readonly string DIFFICULTY_OBJECT_TAG = "DifficultyObject";

    /// <summary>
    /// Same string as GONameDefines.DIRECTION_CONTROL_NAME, here used as a tag.
    /// </summary>
    public static readonly string LOCAL_GHOST_ROOT = "DirectionControl";

    public static readonly string TRAP_TAG = "Trap";

    public static readonly string ATTACK_SPRITE_TAG = "AttackSprite";

    public static readonly string RED_EDGE_SPRITE = "RedEdgeSprite";

    public static readonly string DEFAULT_GHOST_DIFFICULTY_TAG = "DefaultGD";

    /// <summary>
    /// Unity's built-in tag; Camera.main also finds cameras by it.
    /// </summary>
    public static readonly string MAIN_CAMERA_TAG = "MainCamera";

    /// <summary>
    /// DebugFightNow finds BattleResultData through this tag and keeps its object alive across
    /// scene loads.
    /// </summary>
    public static readonly string BATTLE_RESULT_DATA_TAG = "BattleResultData";

    /// <summary>
    /// A separate tag from MAIN_CAMERA_CHARGE_OFFSET below.
    /// </summary>
    public static readonly string CHARGE_CAMERA_OFFSET = "ChargeCameraOffset";

    public static readonly string PROJECTILE_TARGET_OFFSET_TAG = "ProjectileTargetOffset";

    /// <summary>
    /// Constants without a _TAG suffix, like this one, are tags all the same.
    /// </summary>
    public static readonly string BATTLE_AUDIO_MANAGER = "BattleAudioManager";

    public static readonly string POST_BATTLE_AUDIO_MANAGER = "PostBattleAudioManager";

    public static readonly string TRAP_FX_TAG = "TrapFX";

    public static readonly string CALIBRATION_COLLIDER_TAG = "CalibrationCollider";

    public static readonly string TUTORIAL_UI = "TutorialUI";

    /// <summary>
    /// Written without a space, unlike GONameDefines.MAIN_SCENE.
    /// </summary>
    public static readonly string MAIN_SCENE = "MainScene";

    public static readonly string ROOT_MAP_SCENE = "RootMapScene";

    public static readonly string STATIC_MAP_TAG = "StaticMap";
    
    public static readonly string GHOST_LOCATION_PREFAB_TAG = "GhostLocationPrefab";

    public static readonly string GHOST_LOCATION_PARENT_TAG = "GhostLocationParent";

    public static readonly string BEAM_SYSTEM_TAG = "BeamSystem";
    
    public static readonly string STUN_BEAM_SYSTEM_TAG = "StunBeamSystem";

    public static readonly string QUOTE_MANAGER_TAG = "QuoteManager";

    /// <summary>
    /// The value reads OrangeEmitterEndPoint, not the constant's wording.
    /// </summary>
    public static readonly string ORANGE_BEAM_END_POINT = "OrangeEmitterEndPoint";

    public static readonly string REFRESH_PING_COLLIDER_TAG = "RefreshPingCollider";

    public static readonly string RECURRING_PING_COLLIDER_TAG = "RecurringPingCollider";

    public static readonly string ANALYTICS_MANAGER_TAG = "AnalyticsManager";

    public static readonly string ANIM_FOLLOWER_RENDERER = "AnimationFollowerRenderer";

    public static readonly string TRANSITION_UI = "TransitionUI";

    /// <summary>
    /// DebugLevelUpScript fetches the AudioManager component from the object with this tag.
    /// </summary>
    public static readonly string MENUS_AUDIO_MANAGER = "MenusAudioManager";

    public static readonly string TILT_ICON_MANAGER = "TiltIconManager";

    public static readonly string AR_CAMERA = "ARCamera";

    public static readonly string PRELOAD_MANAGER = "PreloadManager";

    /// <summary>
    /// MobileCameraManager reads the battle pause button from the RootBattleScript on this object
    /// outside tutorial mode.
    /// </summary>
    public static readonly string ROOT_BATTLE_TAG = "RootBattle";

    public static readonly string GHOST_MANAGER = "GhostManager";

    public static readonly string EFFECTS_GUI_MANAGER_TAG = "EffectsGUIManager";

    public static readonly string GHOST_RENDER_PARENT = "GhostRenderParent";

    public static readonly string TRAP_TIMER = "TrapTimer";

    public static readonly string GUN_BEAM_SCENE_PARENT = "GunBeamSceneParent";

    public static readonly string GHOST_BATTLE_INDICATOR = "GhostBattleIndicator";

    public static readonly string TUTORIAL_PHONE_MANAGER = "TutorialPhoneManager";

    public static readonly string TUTORIAL_PHONE_ARROW_MANAGER = "TutorialPhoneArrowManager";

    /// <summary>
    /// The value is just "PauseMenu", without the battle suffix.
    /// </summary>
    public static readonly string PAUSE_MENU_BATTLE = "PauseMenu";

    public static readonly string NAME_LABEL = "NameLabel";

    public static readonly string GHOST_RENDER_PARENT_POST_BATTLE = "GhostRenderParentPostBattle";

    public static readonly string MAIN_CAMERA_CHARGE_OFFSET = "MainCameraChargeOffset";

    public static readonly string BEST_EXPERIENCE_MANAGER = "BestExperienceManager";

    /// <summary>
    /// Spelled Firehall with a lower-case h; tags compare case-sensitively, so it must match
    /// exactly.
    /// </summary>
    public static readonly string FIRE_HALL_MANAGER = "FirehallManager";

    /// <summary>
    /// The value leaves out the FX part of the constant name.
    /// </summary>
    public static readonly string STAY_PUFT_PORTAL_FX_SPRITE = "StayPuftPortalSprite";

    public static readonly string GHOST_WAVE_MANAGER = "GhostWaveManager";
}
