/// <summary>
/// Holds the string names under which events are registered and raised through
/// BRATEVELEventManager. The manager keys its listener tables by these strings, so a sender and a
/// listener meet only when they pass equal strings. Every member is static, and each value differs
/// from every other, so no two constants share a listener list.
/// </summary>
public sealed class BRATEVELEventDefines
{
    /// <summary>
    /// These eight fields are static but not readonly, unlike the rest, so any code can assign
    /// them; AddListener and TriggerEvent read the field when called, so a listener added before a
    /// change stays registered under the old string.
    /// </summary>
    public static string PLAYER_DEATH = "PlayerDeath";
    public static string RECALIBRATION = "Recalibration";
    public static string BEAM_BUTTON_DOWN = "BeamButtonDown";
    public static string BEAM_BUTTON_UP = "BeamButtonUp";
    public static string TRANSITION_TO_PRE_TRAP = "TransitionToPreTrap";
    public static string TRANSITION_TO_TRAP = "TransitionToTrap";
    public static string TRANSITION_TO_POST_BATTLE = "TransitionToPostBattle";
    public static string POST_BATTLE_END = "PostBattleEnd";

    #region TestConstants
    /// <summary>
    /// Names under TestConstants are plain event strings like the rest; the manager treats them no
    /// differently.
    /// </summary>
    public static readonly string INIT_GHOST_ATTACK = "InitiateGhostAttack";
    public static readonly string INIT_GHOST_DAMAGE = "InitiateGhostDamage";
    public static readonly string DAMAGE_PLAYER = "DamagePlayer";
    public static readonly string PROJECTILE_HIT_START = "ProjectileHitStart";
    public static readonly string PROJECTILE_HIT_END = "ProjectileHitEnd";
    public static readonly string SHOW_ATTACK_SPRITE = "ShowAttackSprite";
    public static readonly string SKIP_INTRO = "SkipIntro";
    /// <summary>
    /// The value has no Normal prefix and differs from the stasis name only by Stasis, so the two
    /// remain separate keys.
    /// </summary>
    public static readonly string NORMAL_BEAM_GHOST_TRIGGER_EXIT = "BeamGhostTriggerExit";
    public static readonly string NORMAL_BEAM_GHOST_TRIGGER_ENTER = "BeamGhostTriggerEnter";
    public static readonly string STASIS_BEAM_GHOST_TRIGGER_EXIT = "StasisBeamGhostTriggerExit";
    public static readonly string STASIS_BEAM_GHOST_TRIGGER_ENTER = "StasisBeamGhostTriggerEnter";
    public static readonly string THROW_TRAP = "ThrowTrap";
    public static readonly string TRAP_CONE_COLLIDED = "TrapConeCollided";
    public static readonly string TRAP_CONE_EXITED = "TrapConeExited";
    public static readonly string GHOST_TRAP_MOTION_STARTED = "GhostTrapMotionStarted";
    public static readonly string TRAP_COLLIDED = "TrapCollided";
    public static readonly string CALIBRATE_ACCELEROMETER = "CalibrateAccelerometer";
    public static readonly string GUN_OVERHEATED = "GunOverheat";
    public static readonly string ZOOM_IN_CAMERA_PRETRAP = "ZoomInCameraPretrap";
    /// <summary>
    /// The string ends in Pretrap, not Posttrap; matching uses the string, which still differs from
    /// ZOOM_IN_CAMERA_PRETRAP's, so the two events stay apart.
    /// </summary>
    public static readonly string ZOOM_OUT_CAMERA_POSTTRAP = "ZoomOutCameraPretrap";
    public static readonly string TRANSITION_TO_BATTLE = "TransitionToBattle";
    public static readonly string BATTLE_STARTED = "BattleStarted";
    public static readonly string POWERUP_ENABLED = "PowerUpEnabled";
    public static readonly string POWERUP_DISABLED = "PowerUpDisabled";
    public static readonly string PROTON_BOMB_EXPLOSION_START = "ProtonBombExplosionStart";
    public static readonly string PROTON_BOMB_EXPLOSION_END = "ProtonBombExplosionEnd";
    public static readonly string BATTLE_DONE = "BattleDone";
    public static readonly string TRAP_DONE = "TrapDone";
    public static readonly string ENABLE_TRAP_BUTTONS = "EnableTrapButtons";
    public static readonly string BATTLE_PAUSED = "BattlePaused";
    public static readonly string GUN_IS_READY = "GunIsReady";
    public static readonly string GHOST_IN_TRAPING = "GhostInTrapingPhase";
    public static readonly string ANIMATE_GUN_IN = "AnimateGunIn";
    public static readonly string ENABLE_STAY_PUFT_PORTAL_SPRITE = "EnableStayPuftPortalSprite";
    #endregion

    #region Game Constants
    public static readonly string GHOST_DEFEATED = "GhostDefeated";
    public static readonly string INTRO_PHASE_ENDED = "IntroPhaseEnded";
    /// <summary>
    /// Raises the string HidePopcorn, not one built from the field name, so a listener must use
    /// this field or that exact string.
    /// </summary>
    public static readonly string TUTORIAL_INTRO_PHASE_ENDED = "HidePopcorn";
    public static readonly string INTRO_PHASE_ENDED_NOCALIB = "IntroPhaseEndedNoCalib";
    public static readonly string WAVE_REWARD_COLLECTED = "WaveRewardCollected";
    public static readonly string MAP_MARKER_DOWN = "MapMarkerDown";
    public static readonly string MAP_MARKERS_LOADED = "MapMarkersLoaded";
    public static readonly string MAP_IS_READY = "MapIsReady";
    public static readonly string EN_ROUTE_CLICKED = "EnRouteClicked";
    public static readonly string EN_ROUTE_STARTED = "EnRouteStarted";
    public static readonly string STAY_PUFT_MAP_SELECTED_TIMER_RUNNING = "StayPuftMapSelectedTimerRunning";
    public static readonly string STAY_PUFT_MAP_SELECTED_LOCKED = "StayPuftMapSelectedLocked";
    /// <summary>
    /// The dots mean nothing to the manager's Hashtable; these are whole keys, so no listener
    /// receives them by a shared prefix.
    /// </summary>
    public static readonly string UPGRADE_NOTICE_SHOWN = "Popup.UpgradeNotice.Shown";
    public static readonly string UPGRADE_NOTICE_OK = "Popup.UpgradeNotice.OK";
    public static readonly string UPGRADE_NOTICE_CANCEL = "Popup.UpgradeNotice.Cancel";
    public static readonly string WAVE_INFO_SHOWN = "Popup.WaveInfo.Shown";
    public static readonly string WAVE_INFO_OK = "Popup.WaveInfo.OK";
    public static readonly string QUIT_GAME = "QuitGame";
    public static readonly string ENABLE_GHOST_POST_BATTLE = "EnableGhostPostBattle";

    public static readonly string GHOST_INIT_MOTION_STARTED = "GhostInitMotionStarted";
    public static readonly string GHOST_INIT_MOTION_ENDED = "GhostInitMotionEnded";
    public static readonly string ENABLE_PORTAL = "EnablePortal";
    public static readonly string SHOW_GHOST_POST_BATTLE = "ShowGhostPostBattle";
    public static readonly string TWEET_SEND_OATH = "TweetSendOath";
    public static readonly string BACK_BUTTON_PRESSED_POST_BATTLE = "BackButtonPressedPostBattle";
    #endregion
    
    #region Shop and Premium Currency Constants
    /// <summary>
    /// The trailing underscore is only in the field name; the value is plain UpgradeType.
    /// </summary>
    public static readonly string UPGRADE_TYPE_ = "UpgradeType";
    public static readonly string UPGRADE_PURCHASED = "UpgradePurchased";
    public static readonly string CURRENCY_CHANGED = "CurrencyChanged";
    public static readonly string PREMIUM_CURRENCY_CHANGED = "PremiumCurrencyChanged";
    /// <summary>
    /// Matching is case-sensitive: PowerupAmountChanged and PowerUpEnabled differ in the case of
    /// the u, and a literal typed with the other case reaches no listener.
    /// </summary>
    public static readonly string POWERUP_AMOUNT_CHANGED = "PowerupAmountChanged";
    public static readonly string IAP_PURCHASED = "IAPPurchased";
    public static readonly string MUSIC_SETTINGS_CHANGED = "MusicSettingsChanged";
    public static readonly string SFX_SETTINGS_CHANGED = "SFXSettingsChanged";
    public static readonly string FIRST_IAP_PURCHASED = "FirstIAPPurchased";
    public static readonly string MONEY_SPENT = "MoneySpent";
    #endregion

    #region Leveling
    public static readonly string BATTLE_RESULTS_UPDATED = "BattleResultsUpdated";
    public static readonly string LEVEL_UP_UI_ENABLED = "LevelUpUIEnabled";
    public static readonly string LEVEL_UP_UI_DISABLED = "LevelUpUIDisabled";
    public static readonly string LEVELED_UP = "LeveledUp";
    #endregion

    #region UI Event Constants

    /// <summary>
    /// The value is spelled TransitionComeplete; senders and listeners match only if both use this
    /// exact spelling, which using the constant ensures.
    /// </summary>
    public static readonly string TRANSITION_COMPLETE = "TransitionComeplete";
    public static readonly string SHOW_VIGNETTE = "ShowVignette";
    public static readonly string HIDE_VIGNETTE = "HideVignette";

    public static readonly string SHOW_APPRATER = "ShowApprater";

    public static readonly string FADE_OUT_GAME_LOADING = "FadeOutGameLoading";

    #endregion
}
