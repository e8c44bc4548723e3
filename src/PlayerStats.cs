/*
 * Keeps the player's saved profile as a scene-wide singleton. The profile covers currencies,
 * upgrade levels, power-up counts, captured ghosts, settings and lifetime battle statistics. Awake
 * sets the instance and builds the upgrade and power-up lookups, then either loads the encrypted
 * JSON save or creates and saves a fresh profile. Start subscribes to game events, registers the
 * push token and applies remote configuration. Handlers update counters during play and most call
 * SavePlayer, which rewrites the whole profile, as do pause and quit. The nested types hold
 * power-up data, game settings and profile statistics, and each writes its own part of that JSON
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Other components reach this through Instance. Gameplay reads its upgrade-dependent stats from
/// the properties below, which index per-level tables by the current upgrade level.
/// </summary>
public class PlayerStats : BRATEVELBehaviour
{
    //Android PUSH registration URLS
    private const string androidStagingPushServerURL = "http://push.staging.example/android_receive.php?game=com.bratevel.ghostbusters&token=";
    /// <summary>
    /// Both registration endpoints end in an open token parameter. RegisterTokenWithPushServer
    /// picks the staging or production one by build type and appends the token.
    /// </summary>
    private const string androidProductionPushServerURL = "http://push.example/android_receive.php?game=com.bratevel.ghostbusters&token=";
    
    //Player's Json Save Keys
	public static string PLAYER_SAVE_KEY = "PLAYER_DATA";
    public static float ACCELEROMETER_CUTOFF = 0.1f;
    /// <summary>
    /// These strings are written into every save, so renaming one makes existing saves fall back to
    /// that field's default on the next load.
    /// </summary>
    private const string PLAYER_LEVEL_KEY = "PLAYER_LEVEL";
    private const string PLAYER_STARS_KEY = "PLAYER_STARS";
    private const string PLAYER_CURRENCY_KEY = "PLAYER_CURRENCY";
    private const string PLAYER_PREMIUM_CURRENCY_KEY = "PLAYER_PREMIUM_CURRENCY";
    
    private const string PLAYER_NAME_KEY = "PLAYER_NAME";
    private const string PLAYER_AVATAR_IMAGE_NAME_KEY = "PLAYER_AVATAR_IMAGE_NAME";
    private const string PLAYER_AVATAR_INDEX = "PLAYER_AVATAR_INDEX";
    private const string PLAYER_SWRVE_ID_KEY = "PLAYER_SWRVE_ID";
    private const string PLAYER_SWRVE_VERSION_KEY = "PLAYER_SWRVE_VERSION";
    
    private const string PLAYER_START_TIME_KEY = "PLAYER_START_TIME";
    private const string PLAYER_PUSH_TOKEN_KEY = "PLAYER_PUSH_TOKEN";
    private const string PLAYER_GAME_SETTINGS = "PLAYER_SETTINGS";
    private const string PLAYER_FIRST_IAP_PURCHASE = "FIRST_IAP_PURCHASED";
    private const string PLAYER_NUMBER_OF_SESSIONS = "PLAYER_NUMBER_OF_SESSIONS";
    private const string PLAYER_TUTORIAL_MODE = "PLAYER_TUTORIAL_MODE";
    private const string PLAYER_SOCIAL_BUSTER_BUCKS = "PLAYER_SOCIAL_BUSTER_BUCKS";
    private const string PLAYER_GHOSTS_CAPTURED_NAMES = "PLAYER_GHOSTS_CAPTURED_NAMES";
    private const string PLAYER_NEW_GHOSTS_CAPTURED_NAMES = "PLAYER_NEW_GHOSTS_CAPTURED_NAMES";
    private const string PLAYER_MONEY_SPENT = "PLAYER_MONEY_SPENT";
    private const string PLAYER_PROMPT_AT_LOSS_COUNT = "PLAYER_PROMPT_AT_LOSS_COUNT";
    private const string PLAYER_NUM_UPGRADE_PROMPTS_BEFORE_OK = "PLAYER_NUM_UPGRADE_PROMPTS_BEFORE_OK";
    private const string PLAYER_TOTAL_UPGRADE_PROMPTS_SHOWN = "PLAYER_TOTAL_UPGRADE_PROMPTS_SHOWN";
    private const string PLAYER_GHOST_DEFEATED_EVADER = "Ghosts_Defeated_Evader";
    private const string PLAYER_GHOST_FOUGHT_EVADER = "Ghosts_Fought_Evader";
    private const string PLAYER_GHOST_DEFEATED_TELEPORTER = "Ghosts_Defeated_Teleporter";
    private const string PLAYER_GHOST_FOUGHT_TELEPORTER = "Ghosts_Fought_Teleporter";
    private const string PLAYER_GHOST_DEFEATED_TANK = "Ghosts_Defeated_Tank";
    private const string PLAYER_GHOST_FOUGHT_TANK = "Ghosts_Fought_Tank";
    private const string PLAYER_GHOST_DEFEATED_STAYPUFT = "Ghosts_Defeated_StayPuft";
    private const string PLAYER_GHOST_FOUGHT_STAYPUFT = "Ghosts_Fought_StayPuft";
    private const string PLAYER_COMMUNITY_YOUTUBE = "Community_Youtube";
    private const string PLAYER_COMMUNITY_TWITTER = "Community_Twitter";
    private const string PLAYER_COMMUNITY_FACEBOOK = "Community_Facebook";
    private const string PLAYER_FEATURE_GALLERY = "Feature_Gallery";
    private const string PLAYER_INTEGRITY_VALIDATED = "IntegrityValidated";
    private const string PLAYER_HACKED = "PlayerIsHacked";
    private const string PLAYER_GHOST_WAVE_MANAGER = "GhostWaves";
    private const string STAY_PUFT_STATS = "StayPuftStats";
	
	//Data Keys
	private const string AB_ARMOUR_UPGRADE = "ARMOUR.UPGRADES";
	/// <summary>
	/// Each *_UPGRADES key names a remote config item, and the matching prefix plus a 1-based stage
	/// number names one level inside it, so index 0 of a stats table reads ARMOUR.1.
	/// </summary>
	private const string AB_ARMOUR_PREFIX = "ARMOUR.";
	private const string AB_PROTON_PACK_UPGRADE = "PROTON.UPGRADES";
	private const string AB_PROTON_PACK_PREFIX = "PROTON.PACK.";
	private const string AB_GUN_NOZZLE_UPGRADE = "GUN.NOZZLE.UPGRADES";
	private const string AB_GUN_NOZZLE_PREFIX = "GUN.NOZZLE.";
	private const string AB_TRAP_UPGRADE = "TRAP.UPGRADES";
	private const string AB_TRAP_PREFIX = "TRAP.";
    
    /// <summary>
    /// Counted in seconds of banked play time; a new profile has 0 banked and so passes this check.
    /// </summary>
    private const int AB_SECONDS_CHECK = 10;
    private const string AB_STARTING_RESOURCES = "STARTING.RESOURCES";
    /// <summary>
    /// Used three ways: as the config item name, as the field name inside that item, and as the
    /// save key for the comma-joined loss counts.
    /// </summary>
    private const string AB_UPGRADE_POPUP_COUNT = "SHOW.ONLOSS";
    private const string AB_BB = "BB";
    private const string AB_PC = "PC";
    
    //Upgrade Keys
    private const string PROTON_PACK = "Proton Pack";
    /// <summary>
    /// GetPathForUpgrade matches upgrade display names against these exactly; any other string gets
    /// no path.
    /// </summary>
    private const string TRAP = "Trap";
    private const string ARMOR = "Armor";
    private const string GUN_NOZZLE = "Gun Nozzle";
    
    
    /// <summary>
    /// When false, RegisterTokenWithPushServer neither stores a new token nor contacts the server.
    /// </summary>
    [SerializeField]
    private bool isPushRegistrationEnabled = true;
    
    /// <summary>
    /// Inspector overrides read only by the TutorialMode getter; the saved tutorial flag itself is
    /// still written unchanged.
    /// </summary>
    [SerializeField]
    private bool debugSkipTutorial;
    
    [SerializeField]
    private bool debugForceTutorial;

    /// <summary>
    /// When set, Awake deletes all PlayerPrefs and skips loading, so the player starts as new and
    /// the fresh profile is saved at once.
    /// </summary>
    [SerializeField]
    private bool debugClearPrefs;
    
    [SerializeField]
    private int currency;

    [SerializeField]
    private int premiumCurrency;

    /// <summary>
    /// Per-item upgrade levels. Awake builds its lookup before loading, and LoadPlayer writes saved
    /// levels into its upgradeLevels entries.
    /// </summary>
    [SerializeField]
    private UpgradeLevels playerUpgrades;

    /// <summary>
    /// Each path holds a per-level stats table indexed by the current level. The Update*Upgrades
    /// methods overwrite entries from remote config when Start runs and on config updates.
    /// </summary>
    [SerializeField]
    private ArmorUpgradePath armorUpgradePath;

    [SerializeField]
    private GunNozzleUpgradePath gunNozzleUpgradePath;

    [SerializeField]
    private ProtonPackUpgradePath protonPackUpgradePath;

    [SerializeField]
    private TrapUpgradePath trapUpgradePath;
    
    /// <summary>
    /// Power-up stock. Each quantity is saved and loaded as a top-level save field keyed by that
    /// power-up's own name.
    /// </summary>
    [SerializeField]
    private PowerUpData powerUps;

    /// <summary>
    /// Names of every ghost captured so far, saved joined by '|'. newGhostsList holds the captures
    /// not yet acknowledged, and ClearNewCaptured empties it.
    /// </summary>
    [SerializeField]
    private List<string> capturedGhostsList = new List<string>();

    [SerializeField]
    private List<string> newGhostsList = new List<string>();
    
    /// <summary>
    /// Ghost-escape counts at which ShowUpgradePrompt may fire; a list whose first entry is "0"
    /// turns the prompt off.
    /// </summary>
    [SerializeField]
    private List<string> upgradePopupLossCount;

    #region PlayerProfile Data fields
    
    private string playerName = string.Empty; 
    private string avatarImageName = string.Empty;
    private int avatarIndex;    

    /// <summary>
    /// Sum of the amounts parsed from MONEY_SPENT events; the event carries a numeric string that
    /// may hold a fraction.
    /// </summary>
    private float totalMoneySpent;
    /// <summary>
    /// Health component on the same GameObject, fetched in Awake. Init, damage and health packs
    /// change it.
    /// </summary>
    private CommonStats healthStats;
    private string swrveID = string.Empty;
    private int swrveVersion = 1;
    /// <summary>
    /// Set to now for a new profile; otherwise loaded from its DateTime binary form.
    /// </summary>
    private DateTime startTime;
    /// <summary>
    /// Lifetime battle and time counters, written into the same save object through SaveStats and
    /// LoadStats.
    /// </summary>
    private ProfileStats profileStats = new ProfileStats();

    #endregion
    
    #region Local Flags and Tracker fields

    /// <summary>
    /// Becomes true only after Awake has created or loaded the profile, and pause and quit save
    /// only when it is set. LoadPlayer sets it as its last step, so if loading throws before that,
    /// those two paths never save.
    /// </summary>
    private bool isLoaded;
    /// <summary>
    /// Last token sent to the push server. New tokens are compared against it so the same one is
    /// not registered twice.
    /// </summary>
    private string pushNotificationToken = string.Empty;
    /// <summary>
    /// Stored offline choice. The OfflineMode getter combines it with location state, the temporary
    /// flag and the integrity result.
    /// </summary>
    private bool offlineMode;
    private bool localNotificationsEnabled = true;
    private bool tempOfflineFlag;
    /// <summary>
    /// Set true after a lost battle and cleared by ShowUpgradePrompt, so the prompt is evaluated at
    /// most once per loss.
    /// </summary>
    private bool canPromptAtCurrentLossCount;

    #endregion
    
    #region Settings fields

    private PlayerGameSettings playerGameSettings = new PlayerGameSettings();
    private bool firstIAPPurchased; 
    /// <summary>
    /// Starts at 1 and rises by one on each pause once the profile is loaded.
    /// </summary>
    private int numberOfSessions = 1;
    /// <summary>
    /// Defaults to true for a new profile; BattleEnded records nothing while TutorialMode reads
    /// true.
    /// </summary>
    private bool tutorialMode = true;
    private bool newUtil = false;
    private bool tweetBusterBucks = false;
    /// <summary>
    /// Three earned flags, saved as a '|'-joined string. LoadPlayer parses exactly this many
    /// entries back, so changing the length changes the save format.
    /// </summary>
    private bool[] busterBuckBonuses = new bool[3];
    private int numberOfUpgradeNoticesBeforeFirstOK = 0;
    
    public bool TweetBusterBucks 
    {
        get {return tweetBusterBucks;}
        set {tweetBusterBucks = value;}
        
    }
    
    /// <summary>
    /// The setter keeps the first non-zero value and ignores later assignments. UpgradeNoticeOK
    /// assigns the running total, so with three notices shown before the first OK it stays 3. If no
    /// notice had been shown at that point it stays 0 and can still be set later.
    /// </summary>
    public int NumberOfUpgradeNoticesBeforeFirstOK 
    {
        get {return numberOfUpgradeNoticesBeforeFirstOK;}
        set 
        {
            if(numberOfUpgradeNoticesBeforeFirstOK == 0)
            {
                numberOfUpgradeNoticesBeforeFirstOK = value;
            }
        }
    }
    
    private int totalNumberOfUpgradeNoticesShown = 0;
    
    /// <summary>
    /// Only loading and UpgradeNoticeShown change it; this class never resets it.
    /// </summary>
    public int TotalNumberOfUpgradeNoticesShown 
    {
        get {return totalNumberOfUpgradeNoticesShown;}
        private set {totalNumberOfUpgradeNoticesShown = value;}
    }
    
    public bool CanPromptAtCurrentLossCount
    {
        get {return canPromptAtCurrentLossCount;}
        private set {canPromptAtCurrentLossCount = value;}
    }
    #endregion 

    #region stat tracking; not set in editor
    
    public float TotalMoneySpent {get {return totalMoneySpent;}}
    public PlayerGameSettings GameSettings {get{return playerGameSettings;}}
    public DateTime StartTime {get {return startTime;}}
    
    /// <summary>
    /// Preseeded for all four ghost types so SavePlayer and LoadPlayer can index every key. A
    /// GhostType outside these four would throw in the increment methods.
    /// </summary>
    private Dictionary<GhostType, int> ghostTypesFoughtTracker = new Dictionary<GhostType, int>
                                  {
                                        { GhostType.Evader, 0 }, 
                                        { GhostType.Tank, 0 }, 
                                        { GhostType.Teleporter, 0 }, 
                                        { GhostType.StayPuft, 0 }
                                  };
    private Dictionary<GhostType, int> ghostTypesDefeatedTracker = new Dictionary<GhostType, int>
                                    {
                                        { GhostType.Evader, 0 }, 
                                        { GhostType.Tank, 0 }, 
                                        { GhostType.Teleporter, 0 }, 
                                        { GhostType.StayPuft, 0 }
                                    };
    
    public enum SocialMediaBonuses
    {
        TWITTER,
        FACEBOOK,
        YOUTUBE
    }
    
    /// <summary>
    /// Preseeded for each enum value, so the ++ in IncrementSocialMediaButtonClickCount and the
    /// save and load indexers find their key.
    /// </summary>
    private Dictionary<SocialMediaBonuses, int> socialMediaBonusButtonClickCount = new Dictionary<SocialMediaBonuses, int>
                                           {
                                                 { SocialMediaBonuses.FACEBOOK, 0 }, 
                                                 { SocialMediaBonuses.TWITTER, 0 }, 
                                                 { SocialMediaBonuses.YOUTUBE, 0 }
                                           };
    
    private int totalGalleryButtonClicks;
    
    #endregion
    
    public string SwrveID
    {
        get {return swrveID;}
        set {swrveID = value;}
        
    }

    public int SwrveVersion
    {
        get {return swrveVersion;}
        set {swrveVersion = value;}
    }
    
    public string PlayerName
    {
        // An empty or null name reads as the default label. The setter calls ToUpper on the value,
        // so stored names are upper-case and callers must not assign null.
        get { return string.IsNullOrEmpty(playerName) ? "NEW RECRUIT" : playerName; }
        set { playerName = value.ToUpper(); }
    }
    
    public int AvatarImageIndex
    {
        get { return avatarIndex; }
        set { avatarIndex = value; }
    }
    
    public string AvatarImageNumber
    {
        get { return avatarImageName; }
        set { avatarImageName = value; }
    }
    
    public int TotalCurrencyEarned
    {
        get { return profileStats.totalCurrencyEarned; }
        private set { profileStats.totalCurrencyEarned = value; }
    }

    public int TotalPremiumCurrencyEarned
    {
        get { return profileStats.totalPremiumCurrencyEarned; }
        private set { profileStats.totalPremiumCurrencyEarned = value; }
    }

    public int Currency
    {
        get { return currency; }
        set
        {
            // Works from the difference between the new and old value. A rise from 100 to 150 adds
            // 50 to the lifetime earned total and plays the cash sound, while a drop from 150 to
            // 120 only queues CURRENCY_CHANGED with -30. The event is queued even when the delta
            // is 0. The sound lookup expects an object tagged as the menu audio manager in the
            // scene.
            int former = currency;
            currency = value;

            int delta = currency-former;

            if (currency > former)
            {
                TotalCurrencyEarned += delta;
                
                AudioManager audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
                audioManager.PlayAudio(AudioManager.CASH_TRANSACTION);
            }

            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.CURRENCY_CHANGED, delta);
        }
    }

    public int PremiumCurrency
    {
        get { return premiumCurrency; }
        set
        {
            // Follows the same delta rule as Currency without the sound. Only increases count
            // toward TotalPremiumCurrencyEarned, and PREMIUM_CURRENCY_CHANGED carries the signed
            // delta.
            int former = premiumCurrency;
            premiumCurrency = value;

            int delta = premiumCurrency - former;

            if (premiumCurrency > former)
            {
                TotalPremiumCurrencyEarned += delta;
            }

            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.PREMIUM_CURRENCY_CHANGED, delta);
        }
    }

    public int TimeSpentInGame
    {
        // Adds the live time since the last resume to the banked total, so 600 s banked plus 45.8
        // s since resume reads as 645. OnApplicationPause banks the live part when the app is
        // paused.
        get {return profileStats.timeSpentInGame + (int)profileStats.TimeSinceLastPause;}
        private set { profileStats.timeSpentInGame = value; }
    }

    public int BestAccuracy
    {
        get { return  profileStats.bestAccuracy; }
        private set {profileStats.bestAccuracy = value; }
    }

    public int QuickestBattle
    {
        get { return profileStats.quickestBattle;}
        private set { profileStats.quickestBattle = value; }
    }

    public int AverageAccuracy
    {
        // Integer mean of per-battle accuracy, so a total of 250 over 3 fights gives 83. It
        // returns 0 before the first fight instead of dividing by zero.
        get {return profileStats.ghostsFought==0? 0 : profileStats.totalAccuracy / profileStats.ghostsFought;  }
    }

    public int GhostsFought
    {
        get { return profileStats.ghostsFought; }
        private set { profileStats.ghostsFought = value; }
    }

    public int GhostsCaptured
    {
        get { return profileStats.ghostsCaptured; }
        private set { profileStats.ghostsCaptured = value; }
    }
    
    public Dictionary<GhostType, int> GhostTypesDefeatedTracker
    {
        get { return ghostTypesDefeatedTracker; }
    }
    
    public Dictionary<GhostType, int> GhostTypesFoughtTracker
    {
        get { return ghostTypesFoughtTracker; }
    }
    
    public Dictionary<SocialMediaBonuses, int> SocialMediaBonusButtonClickCount
    {
        get { return socialMediaBonusButtonClickCount; }
    }

    public int TotalGalleryButtonClicks
    {
        get { return totalGalleryButtonClicks; }
        set { totalGalleryButtonClicks = value; }
    }

    public int GhostsEscaped
    {
        // Derived rather than stored: every fought ghost that was not captured, so 10 fought and 7
        // captured gives 3. ShowUpgradePrompt compares this against the loss-count list.
        get {return profileStats.ghostsFought - profileStats.ghostsCaptured;}
    }

    public int UtilitiesDeployed
    {
        get {return profileStats.utilitiesDeployed;}
        private set {profileStats.utilitiesDeployed = value;}
    }

    public UpgradeLevels PlayerUpgrades { get { return playerUpgrades; } }

    public PowerUpData PowerUps {get {return powerUps;}}

    /// <summary>
    /// Divides current health by maximum health, scales to percent and truncates to an int with the
    /// cast.
    /// </summary>
    public int HealthPercent { get { return (int)((healthStats.Health / healthStats.MaxHealth) * 100f); } }

    #region Armor Upgrade Properties

    /// <summary>
    /// Reads the armour table row at the current armour level, which must be a valid index into
    /// armorStats. The stat properties below follow the same pattern for the other three paths.
    /// </summary>
    public int ArmorHealth { get { return armorUpgradePath.armorStats[playerUpgrades.GetLevelForUpgrade(armorUpgradePath.upgradeName)].armorHealth; } }

    #endregion

    #region Gun Nozzle Upgrade Properties

    public float BeamDamage { get { return gunNozzleUpgradePath.gunStats[playerUpgrades.GetLevelForUpgrade(gunNozzleUpgradePath.upgradeName)].beamDamage; } }

    #endregion

    #region ProtonPack Upgrade Properties

    public float OverHeatLimit { get { return protonPackUpgradePath.protonPackStats[playerUpgrades.GetLevelForUpgrade(protonPackUpgradePath.upgradeName)].overheatLimit; } }
    
    public float OverHeatGeneration { get { return protonPackUpgradePath.protonPackStats[playerUpgrades.GetLevelForUpgrade(protonPackUpgradePath.upgradeName)].overheatGeneration; } }

    public float OverHeatRegen { get { return protonPackUpgradePath.protonPackStats[playerUpgrades.GetLevelForUpgrade(protonPackUpgradePath.upgradeName)].overheatRegen; } }

    public float OverHeatRecoveryTime { get { return protonPackUpgradePath.protonPackStats[playerUpgrades.GetLevelForUpgrade(protonPackUpgradePath.upgradeName)].overheatRecoveryTime; } }

    #endregion

    #region Trap Upgrade Properties

    public float GhostMovementOffset { get { return trapUpgradePath.trapStats[playerUpgrades.GetLevelForUpgrade(trapUpgradePath.upgradeName)].ghostMovementOffset; } }

    public float GhostTrapSuckSpeedFactor { get { return trapUpgradePath.trapStats[playerUpgrades.GetLevelForUpgrade(trapUpgradePath.upgradeName)].SuckSpeedFactor; } }

    public float GhostTimeOffset { get { return trapUpgradePath.trapStats[playerUpgrades.GetLevelForUpgrade(trapUpgradePath.upgradeName)].ghostTimeOffset; } }

    public float AccelMovementSpeed { get { return trapUpgradePath.trapStats[playerUpgrades.GetLevelForUpgrade(trapUpgradePath.upgradeName)].accelMovementSpeed; } }

    #endregion

    public bool OfflineMode
    {
        // Offline when location is disabled by the user and the location service is not running.
        // Otherwise offline when the stored choice, the temporary flag or the failed integrity
        // check says so.
        get 
        {
            //always offline if location is disabled and the service is not running
            if(!Input.location.isEnabledByUser && Input.location.status != LocationServiceStatus.Running) return true;
            
            return offlineMode || TempOfflineFlag || IsApplicationHacked;
        }
        set 
        {
            offlineMode = value;
        }
    }
    
    public bool LocalNotificationsEnabled
    {
        get {return localNotificationsEnabled;}
        set 
        {
            localNotificationsEnabled = value;
        }
    }

    public bool TempOfflineFlag
    {
        get {return tempOfflineFlag;}
        set {tempOfflineFlag = value;}
    }

    public bool FirstIAPPPurchased {get {return firstIAPPurchased;}}

    public int NumberOfSessions
    {
        get {return numberOfSessions;}
        set {numberOfSessions = value;}
    }

    public bool TutorialMode
    {
        get
        {
            // The debug overrides win over the saved flag. Skip is checked first, so it wins when
            // both are set.
            if(debugSkipTutorial)
            {
                return false;
            }
            else if(debugForceTutorial)
            {
                return true;
            }
            return tutorialMode;
        }
        set {tutorialMode = value;}
    }
    
    public bool NewUtil
    {
        get {return newUtil;}
        set
        {
            newUtil = value;
        }
    }
    
    public bool IsApplicationHacked
    {
        get {return isApplicationHacked;}
    }
    
    public string StayPuftLocationID
    {
        get {return stayPuftLocationID;}
        set {stayPuftLocationID = value;}
    }
    
    #region states.
    
    private bool isApplicationIntegrityValidated;
    private bool isApplicationHacked;
    private string stayPuftLocationID = "My City 2";

    #endregion
    
    #region Singleton implementation

    /// <summary>
    /// Logs an error but still returns null when read before Awake has run.
    /// PlayerGameSettings.Deserialize calls through here during LoadPlayer, so Awake must set the
    /// instance before loading.
    /// </summary>
    public static PlayerStats Instance
    {
        get
        {
            if (s_Instance == null)
            {
                Debug.LogError("You are trying to access player stats before it is set up.");
            }
            return s_Instance;
        }
    }

    private static PlayerStats s_Instance = null;

    #endregion

    /// <summary>
    /// The order of steps matters. The instance is set first because loading the settings calls
    /// back through Instance. Both lookups are built before loading, and the power-up lookup holds
    /// the same objects as the array that LoadPlayer fills. A missing or empty save counts as a new
    /// player: it gets a new ID and start time, isLoaded is raised and the profile is saved at
    /// once. The integrity check runs after loading so that a stored validated flag can skip it.
    /// </summary>
    private void Awake()
    {
        s_Instance = this;
        healthStats = gameObject.GetComponent<CommonStats>();

        playerUpgrades.CreateDictionary();
        powerUps.CreateDictionary ();
        string saveData = null;

        if(debugClearPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        else
        {
            //check if there is a save file for the user.
            saveData = BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(PLAYER_SAVE_KEY, null);
        }
        
        if (string.IsNullOrEmpty(saveData))
        {
            swrveID = GenerateNewItemId();
            startTime = DateTime.Now;
            isLoaded = true;
            SavePlayer();
        }
        else
        {
            LoadPlayer(saveData);
        }
                             
        ApplicationIntegrityTest();
    }

    /// <summary>
    /// Subscribes to events and applies the current remote config through RegisterForEvents;
    /// OnDestroy detaches the same handlers.
    /// </summary>
    private void Start()
    {
        RegisterForEvents();
    }

    private void OnDestroy()
    {
        UnregisterForEvents();
    }

    /// <summary>
    /// On pause, banks the time since the last resume into the stored total, counts a session and
    /// saves. On resume, it reruns the integrity check and restarts the live timer at the current
    /// real time. The banking happens even before loading finishes, but the save waits for
    /// isLoaded.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            profileStats.timeSpentInGame += (int)profileStats.TimeSinceLastPause;

            if (isLoaded)
            {
                numberOfSessions++;
                SavePlayer();
            }
        }
        else
        {
            ApplicationIntegrityTest();

            //save the time at which the application has started
            profileStats.lastStartTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Saves once more on quit if loading completed; the time since the last resume is not banked
    /// here.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (isLoaded)
        {
            SavePlayer();
        }
    }

    /// <summary>
    /// Resets current and maximum health to the armour value of the current armour level, so an
    /// armour upgrade takes effect the next time Init runs.
    /// </summary>
    public override void Init()
    {
        healthStats.Health = healthStats.MaxHealth = ArmorHealth;
    }

    /// <summary>
    /// Linear search with an exact, case-sensitive string match.
    /// </summary>
    public bool GhostHasBeenCaptured(string ghostName)
    {
        foreach (var c in capturedGhostsList)
        {
            if (c == ghostName)
            {
                return true;
            }
        }

        return false;
    }
    
    public bool GhostIsNew(string ghostName)
    {
        foreach (var c in newGhostsList)
        {
            if(c == ghostName)
            {
                return true;
            }
        }   
        
        return false;
    }
    
    /// <summary>
    /// Acknowledges all new captures and saves at once so the list stays empty after a restart.
    /// </summary>
    public void ClearNewCaptured()
    {
        newGhostsList.Clear();
        SavePlayer();
    }

    public bool HasNewCaptured()
    {
        return newGhostsList.Count > 0;
    }

    public void UpgradeItem(string upgradeName)
    {
        // The level priced and stored is two above what GetLevelForUpgrade returns, so a reading
        // of 0 asks for the cost of level 2 and stores 2. A negative price blocks the purchase, as
        // does too little currency. CanAffordUpgrade repeats the same test, so the two must change
        // together. On success the currency setter queues its event, the new level is saved, and
        // UPGRADE_PURCHASED carries the name and the new level as strings.
        int newLevel = playerUpgrades.GetLevelForUpgrade(upgradeName) + 2;
        int upgradePrice = playerUpgrades.GetLevelCostForUpgrade(upgradeName, newLevel);

        if (upgradePrice >= 0 && Currency >= upgradePrice)
        {
            AnalyticsManager.Instance.AddPurchaseEvent(upgradeName+"."+newLevel, CurrencyTypeEnum.PETTY_CASH, upgradePrice, 1);
            
            Currency -= upgradePrice;
            playerUpgrades.SetLevelForUpgrade(upgradeName, newLevel);
            SavePlayer();
            string[] upgradeParams = {upgradeName, newLevel.ToString()};
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.UPGRADE_PURCHASED, upgradeParams);
           
           AudioManager audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
            audioManager.PlayAudio(AudioManager.UPGRADE_CUE);
        }
    }

    public bool CanAffordUpgrade(string upgradeName)
    {
        int newLevel = playerUpgrades.GetLevelForUpgrade(upgradeName) + 2;
        int upgradePrice = playerUpgrades.GetLevelCostForUpgrade(upgradeName, newLevel);
        return upgradePrice >= 0 && Currency >= upgradePrice;
    }

    /// <summary>
    /// Returns empty for names the upgrade lookup does not know. Otherwise it returns the matching
    /// path's stats text for the current level.
    /// </summary>
    public string GetStatsTextForUpgrade(string upgrade)
    {
        if (!playerUpgrades.CheckDictionaryForUpgrade(upgrade)) {return string.Empty;}  
        
        return GetPathForUpgrade(upgrade).GetStatsTextForLevel(playerUpgrades.GetLevelForUpgrade(upgrade));
    }

    public void Save()
    {
        SavePlayer();
    }

    /// <summary>
    /// Multiplies (byte + 1) over the 16 bytes of a new GUID in a long, which wraps on overflow in
    /// C#'s default unchecked context. It then subtracts the current tick count and prints the
    /// result as lowercase hex, where a negative result prints as 16 two's-complement digits. Awake
    /// uses this as a new player's ID.
    /// </summary>
    public string GenerateNewItemId()
    {
        long i = 1;
        foreach (byte currentByte in Guid.NewGuid().ToByteArray())
        {
            i *= ((int) currentByte + 1);
        }
        return string.Format("{0:x}", i - DateTime.Now.Ticks);
    }
    
    /// <summary>
    /// Decrements by one only when at least one is held, so this path never lowers a count below
    /// zero. It does not save; the amount is written on the next SavePlayer call.
    /// </summary>
    public bool ConsumePowerup(string powerupName)
    {
        if (HasPowerup (powerupName))
        {
            int availablePowerup = powerUps.GetPowerUpQuantity(powerupName);
            powerUps.SetPowerUpQuantity(powerupName, --availablePowerup);
            return true;            
        }
        return false;
    }
    
    /// <summary>
    /// The lookup indexes directly, so a name missing from the power-up data throws
    /// KeyNotFoundException.
    /// </summary>
    public bool HasPowerup(string powerupName)
    {
        int availablePowerup = powerUps.GetPowerUpQuantity (powerupName);
        return availablePowerup > 0 ? true: false;
    }
    
    /// <summary>
    /// Valid indexes are 0 to 2, matching the three-entry array.
    /// </summary>
    public bool GetSocialMediaBonusBool(int index)
    {
        return busterBuckBonuses[index];
    }
    
    public void SetSocialMediaBonusBool(int index, bool earned)
    {
        busterBuckBonuses[index] = earned;
    }

    /// <summary>
    /// Maps an upgrade's display name to its serialized path by exact match. Unknown names log an
    /// error and return null.
    /// </summary>
    public UpgradePath GetPathForUpgrade(string upgrade)
    {
        if (upgrade == PROTON_PACK)
        {
            return protonPackUpgradePath;
        }
        else if (upgrade == GUN_NOZZLE)
        {
            return gunNozzleUpgradePath;
        }
        else if (upgrade == TRAP)
        {
            return trapUpgradePath;
        }
        else if (upgrade == ARMOR)
        {
            return armorUpgradePath;            
        }
        else
        {
            Debug.LogError("GetPathForUpgrade has no path for " + upgrade);
            return null;
        }
    }
    
    /// <summary>
    /// Can fire only when some upgrade remains, a loss has happened since the last check, and the
    /// list is not turned off by a leading "0". The flag is cleared before scanning, so each loss
    /// gets one evaluation. With the list ["3","6"] and 10 fought, 7 captured, GhostsEscaped is 3
    /// and the prompt shows. An unparsable entry ends the scan with false even if a later entry
    /// would match.
    /// </summary>
    public bool ShowUpgradePrompt()
    {
        if(!playerUpgrades.IsFullyUpgraded() && CanPromptAtCurrentLossCount && upgradePopupLossCount[0] != "0")
        {
            CanPromptAtCurrentLossCount = false;
            
            foreach(string lossCountText in upgradePopupLossCount)
            {
                int lossCount = 0;
                bool badATPCValue = !int.TryParse(lossCountText, out lossCount);
                if(badATPCValue)
                {
                    return false;
                }
                
                if(lossCount == GhostsEscaped)
                {
                    return true;
                }
            }
            
            return false;
        }
        else
        {
            return false;
        }
    }
    
    public void IncrementSocialMediaButtonClickCount(SocialMediaBonuses buttonType)
    {
        SocialMediaBonusButtonClickCount[buttonType]++;
    }

    /// <summary>
    /// Rebuilds the whole profile as one JSON object and stores it encrypted under PLAYER_SAVE_KEY,
    /// replacing the previous save. Field names must stay in step with LoadPlayer. The ghost wave
    /// manager must exist here, while the StayPuftStats block is optional.
    /// </summary>
    private void SavePlayer()
    {
        JSONObject player = new JSONObject(JSONObject.Type.OBJECT);
        player.AddField(PLAYER_CURRENCY_KEY, currency);
        player.AddField(PLAYER_PREMIUM_CURRENCY_KEY, premiumCurrency);
        player.AddField(PLAYER_NAME_KEY, playerName);
        player.AddField(PLAYER_AVATAR_IMAGE_NAME_KEY, avatarImageName);
        player.AddField(PLAYER_SWRVE_ID_KEY, swrveID);
        player.AddField(PLAYER_SWRVE_VERSION_KEY, swrveVersion);
        // The start time is stored as DateTime.ToBinary printed in invariant culture. As a string
        // it keeps all 64 bits, which a float number would round, and LoadPlayer reads it back
        // with long.TryParse.
        player.AddField(PLAYER_START_TIME_KEY, startTime.ToBinary().ToString(CultureInfo.InvariantCulture));
        player.AddField(PLAYER_PUSH_TOKEN_KEY, pushNotificationToken);
        player.AddField(PLAYER_NUMBER_OF_SESSIONS, numberOfSessions);
        // Lists are joined with '|', so a ghost name containing '|' would split into two names on
        // load.
        player.AddField(PLAYER_GHOSTS_CAPTURED_NAMES, String.Join("|", capturedGhostsList.ToArray()));
        player.AddField(PLAYER_NEW_GHOSTS_CAPTURED_NAMES, String.Join("|", newGhostsList.ToArray()));
        player.AddField(PLAYER_MONEY_SPENT, totalMoneySpent);
        player.AddField(PLAYER_GAME_SETTINGS, playerGameSettings.Serialize());
        player.AddField(PLAYER_FIRST_IAP_PURCHASE, firstIAPPurchased);
        player.AddField(PLAYER_TUTORIAL_MODE, tutorialMode);
        player.AddField(PLAYER_AVATAR_INDEX, avatarIndex);
        // Loss counts are joined with ',' to match the split in LoadPlayer and the format of the
        // remote config.
        player.AddField(AB_UPGRADE_POPUP_COUNT, String.Join(",",upgradePopupLossCount.ToArray()));
        player.AddField(PLAYER_PROMPT_AT_LOSS_COUNT, canPromptAtCurrentLossCount);
        player.AddField(PLAYER_NUM_UPGRADE_PROMPTS_BEFORE_OK, numberOfUpgradeNoticesBeforeFirstOK);
        player.AddField(PLAYER_TOTAL_UPGRADE_PROMPTS_SHOWN, totalNumberOfUpgradeNoticesShown);
        player.AddField(PLAYER_GHOST_DEFEATED_EVADER, ghostTypesDefeatedTracker[GhostType.Evader]);
        player.AddField(PLAYER_GHOST_DEFEATED_TELEPORTER, ghostTypesDefeatedTracker[GhostType.Teleporter]);
        player.AddField(PLAYER_GHOST_DEFEATED_TANK, ghostTypesDefeatedTracker[GhostType.Tank]);
        player.AddField(PLAYER_GHOST_DEFEATED_STAYPUFT, ghostTypesDefeatedTracker[GhostType.StayPuft]);
        player.AddField(PLAYER_GHOST_FOUGHT_EVADER, ghostTypesFoughtTracker[GhostType.Evader]);
        player.AddField(PLAYER_GHOST_FOUGHT_TELEPORTER, ghostTypesFoughtTracker[GhostType.Teleporter]);
        player.AddField(PLAYER_GHOST_FOUGHT_TANK, ghostTypesFoughtTracker[GhostType.Tank]);
        player.AddField(PLAYER_GHOST_FOUGHT_STAYPUFT, ghostTypesFoughtTracker[GhostType.StayPuft]);
        player.AddField(PLAYER_COMMUNITY_YOUTUBE, socialMediaBonusButtonClickCount[SocialMediaBonuses.YOUTUBE]);
        player.AddField(PLAYER_COMMUNITY_TWITTER, socialMediaBonusButtonClickCount[SocialMediaBonuses.TWITTER]);
        player.AddField(PLAYER_COMMUNITY_FACEBOOK, socialMediaBonusButtonClickCount[SocialMediaBonuses.FACEBOOK]);
        player.AddField(PLAYER_FEATURE_GALLERY, totalGalleryButtonClicks);
        player.AddField(PLAYER_INTEGRITY_VALIDATED, isApplicationIntegrityValidated);
        player.AddField(PLAYER_HACKED, IsApplicationHacked);
        player.AddField(PLAYER_GHOST_WAVE_MANAGER, GhostWaveManager.Instance.Serialize());
        // StayPuftStats may not exist yet when a new player is saved in Awake. In that case its
        // block is left out, as LoadPlayer skips it.
        if(StayPuftStats.Instance != null)
        {
            player.AddField(STAY_PUFT_STATS, StayPuftStats.Instance.Serialize());
        }

        // Builds text such as "True|False|False" from the three flags. The array is never empty,
        // so there is always a trailing '|' for Substring to drop.
        string social = string.Empty;
        foreach (bool earned in busterBuckBonuses)
        {
            social += (earned + "|");
        }
        social = social.Substring(0, social.Length-1);
        player.AddField(PLAYER_SOCIAL_BUSTER_BUCKS, social);
        
        // Upgrade levels and power-up amounts go in as top-level fields keyed by their own names,
        // so those names must not equal any other save key.
        foreach (UpgradeLevels.UpgradeLevelStruct upgradeLevel in playerUpgrades.upgradeLevels)
        {
            player.AddField(upgradeLevel.upgradeName, upgradeLevel.currentLevel);
        }
        
        foreach (PowerUpStruct powerUpQuantity in powerUps.powerUpQuantities)
        {
            player.AddField(powerUpQuantity.powerUpName, powerUpQuantity.powerUpAmount);
        }
        
        //store player profile stats data
        profileStats.SaveStats(player);  

        BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(PLAYER_SAVE_KEY, player.ToString());
    }

    private void LoadPlayer(string playerData)
    {
		// Most fields fall back to the default passed with them when missing. Fields read without
		// a default get whatever JSONObject.GetNumber returns for a missing field.
		JSONObject playerObject = new JSONObject(playerData);
        currency = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_CURRENCY_KEY), 0);
        premiumCurrency = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_PREMIUM_CURRENCY_KEY), 0);
        playerName = JSONObject.GetString(playerObject.GetField(PLAYER_NAME_KEY), string.Empty);
        avatarImageName = JSONObject.GetString(playerObject.GetField(PLAYER_AVATAR_IMAGE_NAME_KEY), string.Empty);
        swrveID = JSONObject.GetString(playerObject.GetField(PLAYER_SWRVE_ID_KEY), string.Empty);
        swrveVersion = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_SWRVE_VERSION_KEY), 1);
        long time;
        // Older saves hold the binary start time as a float, read as before.
        if (!long.TryParse(JSONObject.GetString(playerObject.GetField(PLAYER_START_TIME_KEY)), NumberStyles.Integer, CultureInfo.InvariantCulture, out time))
        {
            time = (long)JSONObject.GetNumber(playerObject.GetField(PLAYER_START_TIME_KEY), -1);
        }
        // A value of 0 is treated as unset and replaced by the current time; any other value is
        // decoded with DateTime.FromBinary.
        if (time == 0)
        {
            startTime = DateTime.Now;
        }
        else
        {
            startTime = DateTime.FromBinary(time);
        }
        pushNotificationToken = JSONObject.GetString(playerObject.GetField(PLAYER_PUSH_TOKEN_KEY), string.Empty);
        // Deserializing the settings also pushes the offline and alerts choices into this instance
        // through Instance.
        playerGameSettings.Deserialize(playerObject.GetField(PLAYER_GAME_SETTINGS));
        firstIAPPurchased = JSONObject.GetBoolean(playerObject.GetField(PLAYER_FIRST_IAP_PURCHASE),false);
        numberOfSessions = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_NUMBER_OF_SESSIONS), 0); 
        tutorialMode = JSONObject.GetBoolean(playerObject.GetField(PLAYER_TUTORIAL_MODE), true);
        capturedGhostsList = new List<string>(JSONObject.GetString(playerObject.GetField(PLAYER_GHOSTS_CAPTURED_NAMES), string.Empty).Split('|'));
        newGhostsList = new List<string>(JSONObject.GetString(playerObject.GetField(PLAYER_NEW_GHOSTS_CAPTURED_NAMES), string.Empty).Split('|'));
        // Splitting an empty string yields one empty entry. Without this reset, HasNewCaptured
        // would report a new ghost for an empty save field.
        if(newGhostsList[0] == string.Empty)
        {
            newGhostsList = new List<string>();
        }
        totalMoneySpent = (float)JSONObject.GetNumber(playerObject.GetField(PLAYER_MONEY_SPENT), 0);
        avatarIndex = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_AVATAR_INDEX), 0);
        canPromptAtCurrentLossCount = JSONObject.GetBoolean(playerObject.GetField(PLAYER_PROMPT_AT_LOSS_COUNT), false);
        numberOfUpgradeNoticesBeforeFirstOK = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_NUM_UPGRADE_PROMPTS_BEFORE_OK));
        totalNumberOfUpgradeNoticesShown = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_TOTAL_UPGRADE_PROMPTS_SHOWN));

        ghostTypesDefeatedTracker[GhostType.Evader] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_DEFEATED_EVADER));
        ghostTypesDefeatedTracker[GhostType.Teleporter] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_DEFEATED_TELEPORTER));
        ghostTypesDefeatedTracker[GhostType.Tank] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_DEFEATED_TANK));
        ghostTypesDefeatedTracker[GhostType.StayPuft] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_DEFEATED_STAYPUFT));

        ghostTypesFoughtTracker[GhostType.Evader] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_FOUGHT_EVADER));
        ghostTypesFoughtTracker[GhostType.Teleporter] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_FOUGHT_TELEPORTER));
        ghostTypesFoughtTracker[GhostType.Tank] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_FOUGHT_TANK));
        ghostTypesFoughtTracker[GhostType.StayPuft] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_GHOST_FOUGHT_STAYPUFT));

        socialMediaBonusButtonClickCount[SocialMediaBonuses.YOUTUBE] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_COMMUNITY_YOUTUBE));
        socialMediaBonusButtonClickCount[SocialMediaBonuses.TWITTER] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_COMMUNITY_TWITTER));
        socialMediaBonusButtonClickCount[SocialMediaBonuses.FACEBOOK] = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_COMMUNITY_FACEBOOK));

        totalGalleryButtonClicks = (int)JSONObject.GetNumber(playerObject.GetField(PLAYER_FEATURE_GALLERY));

        isApplicationIntegrityValidated = JSONObject.GetBoolean(playerObject.GetField(PLAYER_INTEGRITY_VALIDATED), isApplicationIntegrityValidated);
        isApplicationHacked = JSONObject.GetBoolean(playerObject.GetField(PLAYER_HACKED),isApplicationHacked);
        
        GhostWaveManager.Instance.Deserialize(playerObject.GetField(PLAYER_GHOST_WAVE_MANAGER));
        
        if(StayPuftStats.Instance != null)
        {
            StayPuftStats.Instance.Deserialize(playerObject.GetField(STAY_PUFT_STATS));
        }

        string social = JSONObject.GetString(playerObject.GetField(PLAYER_SOCIAL_BUSTER_BUCKS), string.Empty);
        string[] socialSplit = social.Split('|');
        // Expects at least three '|'-separated booleans, as SavePlayer writes them. Fewer entries
        // or non-boolean text throw here, after most fields are loaded and before isLoaded is set.
        for (int i = 0; i < busterBuckBonuses.Length; i++)
        {
            busterBuckBonuses[i] = bool.Parse(socialSplit[i]);
        }
        
        // Assigning to a field of the foreach variable compiles only for reference types, so each
        // upgradeLevels entry is updated in place. A missing level defaults to 1, and so does a
        // missing power-up amount below.
        foreach (UpgradeLevels.UpgradeLevelStruct upgradeLevel in playerUpgrades.upgradeLevels)
        {
            upgradeLevel.currentLevel = (int)JSONObject.GetNumber(playerObject.GetField(upgradeLevel.upgradeName), 1);
        }

        // Each array entry is the same object that the power-up lookup holds, so loaded amounts
        // are seen through GetPowerUpQuantity.
        foreach (PowerUpStruct powerUpQuantity in powerUps.powerUpQuantities)
        {
            powerUpQuantity.powerUpAmount = (int)JSONObject.GetNumber(playerObject.GetField(powerUpQuantity.powerUpName), 1);
        }
        
        // An empty or missing value keeps the inspector list rather than clearing it.
        string popups = JSONObject.GetString(playerObject.GetField(AB_UPGRADE_POPUP_COUNT));
        if(!string.IsNullOrEmpty(popups))
        {
            upgradePopupLossCount = new List<string>(popups.Split(','));
        }
        
        //load player profile stats data
        profileStats.LoadStats(playerObject);

        // Set last so that saves on pause and quit happen only after a complete load.
        isLoaded = true;
    }

    /// <summary>
    /// Make sure nothing is being tampered with.
    /// </summary>        
    void ApplicationIntegrityTest()
    {
        //Integrity Check
        if (Application.genuineCheckAvailable && !isApplicationIntegrityValidated)
        {
            // Application.genuine reports whether the build was altered after it was built. The
            // result is stored, and the validated flag, which is saved and reloaded, stops later
            // runs from checking again. On platforms without the check nothing changes.
            isApplicationHacked = !Application.genuine;

            isApplicationIntegrityValidated = true;
        }

    }

    #region Listeners and Updaters

    /// <summary>
    /// Two handlers share POWERUP_ENABLED: UtilUsed counts every power-up, and HealthPackConsumed
    /// reacts only to the health pack. After subscribing, the push token is registered and
    /// ResourcesReceived runs once, so the config available now is applied without waiting for the
    /// update event.
    /// </summary>
    private void RegisterForEvents()
    {
        BRATEVELEventManager.Instance.AddListener(DamagePlayer, BRATEVELEventDefines.DAMAGE_PLAYER);
        BRATEVELEventManager.Instance.AddListener(BattleEnded, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.AddListener(UtilUsed, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.AddListener(HealthPackConsumed, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.AddListener(MoneySpent, BRATEVELEventDefines.MONEY_SPENT);
        BRATEVELEventManager.Instance.AddListener(PostBattleDone, BRATEVELEventDefines.POST_BATTLE_END);
        BRATEVELEventManager.Instance.AddListener(UpgradeNoticeShown, BRATEVELEventDefines.UPGRADE_NOTICE_SHOWN);
        BRATEVELEventManager.Instance.AddListener(UpgradeNoticeOK, BRATEVELEventDefines.UPGRADE_NOTICE_OK);

        RegisterForRemoteNotifications();
        AnalyticsManager.ItemsConfigurationUpdated += ResourcesReceived;
        ResourcesReceived();
    }
    
    /// <summary>
    /// Must detach the same handler set that RegisterForEvents adds, including the config update
    /// delegate, or the event sources keep references to the destroyed object.
    /// </summary>
    private void UnregisterForEvents()
    {
        BRATEVELEventManager.Instance.DetachListener(DamagePlayer, BRATEVELEventDefines.DAMAGE_PLAYER);
        BRATEVELEventManager.Instance.DetachListener(BattleEnded, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.DetachListener(UtilUsed, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.DetachListener(HealthPackConsumed, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.DetachListener(MoneySpent, BRATEVELEventDefines.MONEY_SPENT);
        BRATEVELEventManager.Instance.DetachListener(PostBattleDone, BRATEVELEventDefines.POST_BATTLE_END);
        BRATEVELEventManager.Instance.DetachListener(UpgradeNoticeShown, BRATEVELEventDefines.UPGRADE_NOTICE_SHOWN);
        BRATEVELEventManager.Instance.DetachListener(UpgradeNoticeOK, BRATEVELEventDefines.UPGRADE_NOTICE_OK);
        AnalyticsManager.ItemsConfigurationUpdated -= ResourcesReceived;
    }
    
    /// <summary>
    /// Reads the registration ID from a Java class through JNI inside a pushed local reference
    /// frame of capacity 32. The finally block pops the frame, so local references made here are
    /// released even if the call throws. A null ID sends nothing.
    /// </summary>
    private void RegisterForRemoteNotifications()
    {
        AndroidJNI.PushLocalFrame(32);
        try
        {
            AndroidJavaClass gcmIntentService = new AndroidJavaClass("com.bratevel.ghostbusters.GCMIntentService");
            string newToken = gcmIntentService.CallStatic<string>("getRegId");
            if (newToken != null)
            {
                StartCoroutine(RegisterTokenWithPushServer(newToken));
            }            
        }
        finally
        {
            AndroidJNI.PopLocalFrame(System.IntPtr.Zero);
        }
    }

    /// <summary>
    /// The event payload must be a boxed int, or the cast throws.
    /// </summary>
    private bool DamagePlayer(object obj)
    {
        int attackDamage = (int)obj;
        DoDamage(attackDamage);
        return false;
    }

    private bool HealthPackConsumed(object obj)
    {
        // The payload is a boxed int cast to the power-up enum. Only the health pack refills
        // health to the maximum.
        PowerUpEnum.PowerUpsEnum powerUpType = (PowerUpEnum.PowerUpsEnum)(int)obj;
        if(powerUpType == PowerUpEnum.PowerUpsEnum.HEALTH_PACK)
        {
            healthStats.Health = healthStats.MaxHealth;
        }
        return false;
    }
    
    private bool MoneySpent(object moneySpent)
    {
        // The payload must be a string holding a number, or float.Parse throws.
        totalMoneySpent += float.Parse((string)moneySpent);
        return false;
    }

    /// <summary>
    /// Sends a token to the same registration coroutine used at startup.
    /// </summary>
    private void RemoteRegistrationSucceeded(string obj)
    {
        Debug.Log("Remote registration succeeded with: " + obj);
        StartCoroutine(RegisterTokenWithPushServer(obj));            
    }

    private void RemoteRegistrationFailed(string obj)
    {
        Debug.LogError("Remote registration failed with: " + obj);
    }
    
    /// <summary>
    /// Skips when the token equals the stored one or registration is turned off. The URL is the
    /// build's endpoint plus the new token, with old_token added when one was stored before. The
    /// new token is stored and saved before the request, so later calls skip the same token even if
    /// this request reports an error.
    /// </summary>
    private IEnumerator RegisterTokenWithPushServer(string newToken)
    {
        //Only register on the PUSH Server if there is new token or it changes
        if (!newToken.Equals(pushNotificationToken) && isPushRegistrationEnabled)
        {
            string url = string.Empty;
            if (AnalyticsManager.Instance.isReleaseBuild)
            {
                url = androidProductionPushServerURL;
            }
            else
            {
                url = androidStagingPushServerURL;
            }
            url += newToken;

            if (!string.IsNullOrEmpty(pushNotificationToken))
            {
                url += "&old_token=" + pushNotificationToken;
            }
            pushNotificationToken = newToken;
            SavePlayer();

            WWW webRequest = new WWW(url);
            yield return webRequest;
            if (webRequest.error != null)
            {
                Debug.LogError("Push token Registration error" + webRequest.error);
            }
        }
    }

    /// <summary>
    /// Call backs of AnalyticsManager handling data configurations for individual components.
    /// </summary>
    private void ResourcesReceived()
    {
        // Each update reads its own config item and leaves the inspector values in place for
        // stages the config lacks.
        UpdateArmourUpgrades ();
        UpdateProtonPackUpgrades();
        UpdateGunNozzleUpgrades();
        UpdateTrapUpgrades();
        UpdateUpgradePopupLossCount();
        
        // This runs at Start and on every config update, so the starting resources can be applied
        // more than once while banked time is low. Each time they overwrite the balances rather
        // than add to them.
        if(profileStats.timeSpentInGame <= AB_SECONDS_CHECK)
        {
            UpdateStartingResources();
        }
    }

    private bool PostBattleDone(object nothing)
    {
        // Clears the tweet flag at the end of each post-battle screen.
        tweetBusterBucks = false;
        return false;
    }
    
    private bool UpgradeNoticeShown(object obj)
    {
        //increment total number shown
        TotalNumberOfUpgradeNoticesShown++;
        return false;
    }
    
    private bool UpgradeNoticeOK(object obj)
    {
        NumberOfUpgradeNoticesBeforeFirstOK = TotalNumberOfUpgradeNoticesShown;
        return false;
    }

    /// <summary>
    /// Records nothing during the tutorial. It reads the battle result and the ghost from tagged
    /// scene objects, and parses accuracy and time as ints, which throw on bad text. A quickest
    /// time of 0 counts as unset: a first battle of 42 s sets 42, and a later 50 s leaves it. A
    /// capture needs the outcome text to be exactly "true"; any other outcome is a loss and allows
    /// one upgrade-prompt check. ghostsFought rises after the capture check, then the profile is
    /// saved.
    /// </summary>
    private bool BattleEnded(object o)
    {
        if (!TutorialMode)
        {
            BattleResultData result = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
            GhostStats ghost = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<GhostStats>();
            
            int accuracy = int.Parse(result.GetValueWithKey(BattleResultData.ACCURACY));
            profileStats.totalAccuracy += accuracy;

            if (accuracy > profileStats.bestAccuracy)
            {
                profileStats.bestAccuracy = accuracy;
            }

            int battleTime = int.Parse(result.GetValueWithKey(BattleResultData.TIME_TAKEN_SECONDS));
            
            if (profileStats.quickestBattle == 0 || battleTime < profileStats.quickestBattle)
            {
                profileStats.quickestBattle = battleTime;
            }
            
            GhostType ghostType = ghost.GhostType;
            IncrementGhostTypeFought(ghostType);
            
            bool ghostCaptured = result.GetValueWithKey(BattleResultData.BATTLE_OUTCOME) == "true";
            
            if(ghostCaptured)
            {
                IncrementGhostTypeDefeated(ghostType);
                profileStats.ghostsCaptured++;
                GhostCaptured(result.GetValueWithKey(BattleResultData.GHOST_NAME));
            }
            else
            {
                CanPromptAtCurrentLossCount = true;
            }
            
            profileStats.ghostsFought++;
            
            SavePlayer();
        }
        return false;
    }
    
    private void IncrementGhostTypeFought(GhostType ghostType)
    {
        GhostTypesFoughtTracker[ghostType]++;
    }
    
    private void IncrementGhostTypeDefeated(GhostType ghostType)
    {
        GhostTypesDefeatedTracker[ghostType]++;
    }

    private void GhostCaptured(string ghostName)
    {
        // A repeat capture adds nothing to either list.
        if (!GhostHasBeenCaptured(ghostName))
        {
            capturedGhostsList.Add(ghostName);
            newGhostsList.Add(ghostName);
        }
    }

    private bool UtilUsed(object o)
    {
        // Counts every POWERUP_ENABLED event, health packs included, and saves.
        profileStats.utilitiesDeployed++;        
        SavePlayer();
        return false;
    }

    /// <summary>
    /// Health can drop below zero. At zero or less, the player death, battle done and post-battle
    /// transition events are queued in that order. The transition event is also the one BattleEnded
    /// listens to, so a death still records the fight.
    /// </summary>
    private void DoDamage(int attackDamage)
    {
        healthStats.Health -= attackDamage;

        if (healthStats.Health <= 0)
        {
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.PLAYER_DEATH);
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BATTLE_DONE);
            
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        }
    }

    /// <summary>
    /// For each armour level i, reads stage ARMOUR.(i+1) as int text; a missing or unparsable stage
    /// keeps the inspector value. Clamp with the value itself as the upper bound only raises values
    /// below 1, so 0 or -5 become 1 and 40 stays 40.
    /// </summary>
    private void UpdateArmourUpgrades()
    {
        JSONObject upgrade = AnalyticsManager.GetItemParams(AB_ARMOUR_UPGRADE);
        if (upgrade == null)
        {
            Debug.LogWarning("Armour upgrades do not exist!");
        }
        else
        {
            for (int i = 0; i < armorUpgradePath.armorStats.Length; ++i)
            {
                JSONObject stage = upgrade.GetField(AB_ARMOUR_PREFIX + (i + 1));
                if (stage != null)
                {
                    int data;
                    if (int.TryParse(JSONObject.GetString(stage), out data))
                    {
                        armorUpgradePath.armorStats[i].armorHealth = Mathf.Clamp(data, 1, data);
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Each stage holds four comma-separated invariant-culture floats: overheat limit, generation,
	/// regen and recovery time. A stage with any other count is ignored whole, while one bad number
	/// leaves only that stat unchanged. Negatives are raised to 0, so "10,-1,2.5,3" sets generation
	/// to 0.
	/// </summary>
	private void UpdateProtonPackUpgrades()
    {
		JSONObject upgrade = AnalyticsManager.GetItemParams(AB_PROTON_PACK_UPGRADE);
		if (upgrade == null)
		{
			Debug.LogWarning("Proton pack upgrades do not exist!");
		}
		else
		{
			for (int i = 0; i < protonPackUpgradePath.protonPackStats.Length; ++i)
			{
				JSONObject stage = upgrade.GetField(AB_PROTON_PACK_PREFIX + (i + 1));
				if (stage != null)
				{
					string[] data = JSONObject.GetString(stage).Split(',');
					if (data.Length == 4)
					{
						float value;
						if (float.TryParse(data[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							protonPackUpgradePath.protonPackStats[i].overheatLimit = Mathf.Clamp(value, 0, value);
						}
						if (float.TryParse(data[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							protonPackUpgradePath.protonPackStats[i].overheatGeneration = Mathf.Clamp(value, 0, value);
						}
						if (float.TryParse(data[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							protonPackUpgradePath.protonPackStats[i].overheatRegen = Mathf.Clamp(value, 0, value);
						}
						if (float.TryParse(data[3], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							protonPackUpgradePath.protonPackStats[i].overheatRecoveryTime = Mathf.Clamp(value, 0, value);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the armour scheme: one int per stage, floored at 1 and stored as beam damage.
	/// </summary>
	private void UpdateGunNozzleUpgrades()
    {
		JSONObject upgrade = AnalyticsManager.GetItemParams(AB_GUN_NOZZLE_UPGRADE);
		if (upgrade == null)
		{
			Debug.LogWarning("Gun nozzle upgrades do not exist!");
		}
		else
		{
			for (int i = 0; i < gunNozzleUpgradePath.gunStats.Length; ++i)
			{
				JSONObject stage = upgrade.GetField(AB_GUN_NOZZLE_PREFIX + (i + 1));
				if (stage != null)
				{
					int data;
					if (int.TryParse(JSONObject.GetString(stage), out data))
					{
						gunNozzleUpgradePath.gunStats[i].beamDamage = Mathf.Clamp(data, 1, data);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Two floats per stage set the movement and time offsets. Suck speed and acceleration speed
	/// are not changed by config.
	/// </summary>
	private void UpdateTrapUpgrades()
    {
		JSONObject upgrade = AnalyticsManager.GetItemParams(AB_TRAP_UPGRADE);
		if (upgrade == null)
		{
			Debug.LogWarning("Trap upgrades do not exist!");
		}
		else
		{
			for (int i = 0; i < trapUpgradePath.trapStats.Length; ++i)
			{
				JSONObject stage = upgrade.GetField(AB_TRAP_PREFIX + (i + 1));
				if (stage != null)
				{
					string[] data = JSONObject.GetString(stage).Split(',');
					if (data.Length == 2)
					{
						float value;
						if (float.TryParse(data[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							trapUpgradePath.trapStats[i].ghostMovementOffset = Mathf.Clamp(value, 0, value);
						}
						if (float.TryParse(data[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							trapUpgradePath.trapStats[i].ghostTimeOffset = Mathf.Clamp(value, 0, value);
						}
					}
				}
			}
		}
	}
    
    /// <summary>
    /// Overwrites rather than adds. Premium currency goes through its property, so the change
    /// counts as earned and queues its event. Petty cash is written to the field directly, so it
    /// plays no sound, queues no event and adds nothing to the earned total.
    /// </summary>
    private void UpdateStartingResources()
    {
        JSONObject resources = AnalyticsManager.GetItemParams(AB_STARTING_RESOURCES);
        if(resources != null)
        {
            JSONObject bbData = resources.GetField(AB_BB);
            if(bbData != null)
            {
                int bbValue;
                bool success = int.TryParse(JSONObject.GetString(bbData), out bbValue);
                if(success)
                {
                    PremiumCurrency = bbValue;
                }
            }
            
            JSONObject pcData = resources.GetField(AB_PC);
            if(pcData != null)
            {
                int pcValue;
                bool success = int.TryParse(JSONObject.GetString(pcData), out pcValue);
                if(success)
                {
                    currency = pcValue;
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the loss-count list from comma-separated text. Any entry that is zero, negative or
    /// unparsable (TryParse leaves 0) replaces the whole list with the single "0" that turns the
    /// prompt off. So "2,4" becomes ["2","4"] and "2,x,5" becomes ["0"]. Both branches of the
    /// length check leave an empty list before it is filled.
    /// </summary>
    private void UpdateUpgradePopupLossCount()
    {
        JSONObject upgradePopUp = AnalyticsManager.GetItemParams(AB_UPGRADE_POPUP_COUNT);
        if(upgradePopUp != null)
        {
            JSONObject data = upgradePopUp.GetField(AB_UPGRADE_POPUP_COUNT);
            if(data != null)
            {
                string[] arrayOfInts = JSONObject.GetString(data).Split(',');
                if(arrayOfInts.Length > 0)
                {
                    if(arrayOfInts.Length != upgradePopupLossCount.Count)
                    {
                        upgradePopupLossCount = new List<string>();
                    }
                    else
                    {
                        upgradePopupLossCount.Clear();
                    }
                    
                    for(int i = 0; i < arrayOfInts.Length; ++i)
                    {
                        int numberEntered = 0;
                        int.TryParse(arrayOfInts[i], out numberEntered);
                        
                        //a 0 or a negative number will return a 0; simply do not consider this number if so
                        if(numberEntered <= 0)
                        {
                            upgradePopupLossCount.Clear();
                            upgradePopupLossCount.Add("0");
                            break;
                        }
                        upgradePopupLossCount.Add(numberEntered.ToString());
                    }
                }
            }
        }
    }

    #endregion
    
    /// <summary>
    /// Declared as a class, so the lookup and the array share each entry, and a change made through
    /// either is seen by both.
    /// </summary>
    [Serializable]
    public class PowerUpStruct
    {
        public string powerUpName;        
        public string title;
        public string description;
        public string flavorText;
        public int powerUpAmount;
        public int maxPowerUpAmount;
    };
    
    [Serializable]
    public class PowerUpData
    {
        public PowerUpStruct[] powerUpQuantities;         
        private Dictionary<string, PowerUpStruct> powerUpDictionary = new Dictionary<string, PowerUpStruct> ();

        /// <summary>
        /// Maps names to entries, and a duplicate name keeps the later entry. This must run before
        /// any quantity lookup, which indexes directly and throws for unknown names.
        /// </summary>
        public void CreateDictionary ()
        {
            foreach (PowerUpStruct upgradeItem in powerUpQuantities) {
                powerUpDictionary [upgradeItem.powerUpName] = upgradeItem;
            }
        }
        
        public int GetPowerUpQuantity (string name)
        {
            return powerUpDictionary [name].powerUpAmount;
        }

        /// <summary>
        /// Queues POWERUP_AMOUNT_CHANGED after every set, even when the amount is unchanged.
        /// </summary>
        public void SetPowerUpQuantity (string name, int quantity)
        {
            powerUpDictionary [name].powerUpAmount = quantity;
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_AMOUNT_CHANGED);
        }
        
        public string GetPowerUpTitle(string name)
        {
            return powerUpDictionary[name].title;
        }
        
        public string GetPowerUpDescription(string name)
        {
            return powerUpDictionary[name].description;
        }
        
        public string GetPowerUpFlavorText(string name)
        {
            return powerUpDictionary[name].flavorText;
        }
    }

    [Serializable]
    public class PlayerGameSettings
    {
        [Serializable]
        public enum SettingsTypeEnum
        {
            VIBRATION,
            SFX,
            MUSIC,
            FORCE_OFFLINE,
            ALERTS
        }

        /// <summary>
        /// JSON field names for the settings sub-object. They are instance fields, so each settings
        /// object carries its own copy.
        /// </summary>
        public readonly string VIBRATION_ON = "vibrationOn";
        public readonly string SFX_ON = "sfxOn";
        public readonly string MUSIC_ON = "musicOn";
        public readonly string FORCE_OFFLINE_MODE = "forceOfflineMode";
        public readonly string ALERTS = "alerts";

        Dictionary<SettingsTypeEnum, bool> settingsDict = new Dictionary<SettingsTypeEnum, bool>();

        /// <summary>
        /// These defaults serve new players and any field missing from a save: every setting is on
        /// except forced offline.
        /// </summary>
        public PlayerGameSettings()
        {
            settingsDict.Add(SettingsTypeEnum.VIBRATION, true);
            settingsDict.Add(SettingsTypeEnum.SFX, true);
            settingsDict.Add(SettingsTypeEnum.MUSIC, true);
            settingsDict.Add(SettingsTypeEnum.FORCE_OFFLINE, false);
            settingsDict.Add(SettingsTypeEnum.ALERTS, true);
        }
        
        /// <summary>
        /// A null block keeps all defaults and does not touch PlayerStats. Otherwise the offline
        /// and alerts values are also pushed into the PlayerStats instance, so this must run after
        /// Instance is set.
        /// </summary>
        public void Deserialize(JSONObject jSettings)
        {
            if (jSettings != null)
            {
                settingsDict[SettingsTypeEnum.VIBRATION] = JSONObject.GetBoolean(jSettings.GetField(VIBRATION_ON), true);
                settingsDict[SettingsTypeEnum.SFX] = JSONObject.GetBoolean(jSettings.GetField(SFX_ON), true);
                settingsDict[SettingsTypeEnum.MUSIC] = JSONObject.GetBoolean(jSettings.GetField(MUSIC_ON), true);
                bool val = JSONObject.GetBoolean(jSettings.GetField(FORCE_OFFLINE_MODE), false);
                settingsDict[SettingsTypeEnum.FORCE_OFFLINE] = val;  
                
                PlayerStats.Instance.OfflineMode = val;
                val = JSONObject.GetBoolean(jSettings.GetField(ALERTS), true);
                settingsDict[SettingsTypeEnum.ALERTS] = val;

                PlayerStats.Instance.LocalNotificationsEnabled = val;
            }
        }

        public JSONObject Serialize()
        {
            JSONObject settings = new JSONObject(JSONObject.Type.OBJECT);
            settings.AddField(VIBRATION_ON, settingsDict[SettingsTypeEnum.VIBRATION]);
            settings.AddField(SFX_ON, settingsDict[SettingsTypeEnum.SFX]);
            settings.AddField(MUSIC_ON, settingsDict[SettingsTypeEnum.MUSIC]);

            settings.AddField(FORCE_OFFLINE_MODE, settingsDict[SettingsTypeEnum.FORCE_OFFLINE]);
            settings.AddField(ALERTS, settingsDict[SettingsTypeEnum.ALERTS]);
            return settings;
        }

        /// <summary>
        /// Music and sound changes are announced as events, offline and alerts are mirrored into
        /// PlayerStats, and vibration is only stored. Nothing is saved here; the change is written
        /// with the next SavePlayer.
        /// </summary>
        public void Set(SettingsTypeEnum settingsType, bool isEnabled)
        {
            settingsDict[settingsType] = isEnabled;
            if (settingsType == SettingsTypeEnum.MUSIC)
            {
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.MUSIC_SETTINGS_CHANGED, isEnabled);
            }
            else if (settingsType == SettingsTypeEnum.SFX)
            {
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.SFX_SETTINGS_CHANGED, isEnabled);
            }
            else if (settingsType == SettingsTypeEnum.FORCE_OFFLINE)
            {
                PlayerStats.Instance.OfflineMode = isEnabled;
            }
            else if(settingsType == SettingsTypeEnum.ALERTS)
            {
                PlayerStats.Instance.LocalNotificationsEnabled = isEnabled;
            }
        }

        /// <summary>
        /// The constructor seeds every enum value, so this lookup finds its key.
        /// </summary>
        public bool Get(SettingsTypeEnum settingsType)
        {
            return settingsDict[settingsType];
        }
        
    }


    /*
     * This private nested class will contain data
     * that will be tracked in the player's profile (i.e.
     * Caught and fought ghosts, time spent
     * best accuracy's etc...
     */
    
    class ProfileStats
    {
        private const string PLAYER_EARNED_CURRENCY_KEY = "PLAYER_EARNED_CURRENCY";
        private const string PLAYER_EARNED_PREMIUM_CURRENCY_KEY = "PLAYER_EARNED_PREMIUM_CURRENCY";
        private const string PLAYER_TIME_IN_GAME_KEY = "PLAYER_TIME_IN_GAME";
        private const string PLAYER_BEST_ACCURACY_KEY = "PLAYER_BEST_ACCURACY";
        private const string PLAYER_QUICKEST_BATTLE_KEY = "PLAYER_QUICKEST_BATTLE";
        /// <summary>
        /// The key string differs from the constant name, and the value stored is the running sum
        /// that AverageAccuracy divides. Renaming the string would drop it from older saves.
        /// </summary>
        private const string PLAYER_TOTAL_ACCURACY_KEY = "PLAYER_AVERAGE_ACCURACY";
        private const string PLAYER_GHOSTS_FOUGHT_KEY = "PLAYER_GHOSTS_FOUGHT";
        private const string PLAYER_GHOSTS_CAPTURED_KEY = "PLAYER_GHOSTS_CAPTURED";
        private const string PLAYER_UTILITIES_DEPLOYED_KEY = "PLAYER_UTILITIES_DEPLOYED";
        
        public int totalCurrencyEarned;
        public int totalPremiumCurrencyEarned;
        public int timeSpentInGame;
        public int bestAccuracy;
        public int quickestBattle;
        public int totalAccuracy;
        public int ghostsFought;
        public int ghostsCaptured;
        public int utilitiesDeployed;
        /// <summary>
        /// Real time of the last resume. It is not saved, so it starts at 0 and the first interval
        /// runs from app start.
        /// </summary>
        public float lastStartTime;
        
        public float TimeSinceLastPause
        {
            get { return Time.realtimeSinceStartup - lastStartTime; }
        }
        
        /// <summary>
        /// Adds fields to the shared player object, so these key strings must not clash with the
        /// outer ones.
        /// </summary>
        public void SaveStats(JSONObject playerData)
        {
            playerData.AddField(PLAYER_EARNED_CURRENCY_KEY, totalCurrencyEarned);
            playerData.AddField(PLAYER_EARNED_PREMIUM_CURRENCY_KEY, totalPremiumCurrencyEarned);
            playerData.AddField(PLAYER_TIME_IN_GAME_KEY, timeSpentInGame);
            playerData.AddField(PLAYER_BEST_ACCURACY_KEY, bestAccuracy);
            playerData.AddField(PLAYER_QUICKEST_BATTLE_KEY, quickestBattle);
            playerData.AddField(PLAYER_TOTAL_ACCURACY_KEY, totalAccuracy);
            playerData.AddField(PLAYER_GHOSTS_FOUGHT_KEY, ghostsFought);
            playerData.AddField(PLAYER_GHOSTS_CAPTURED_KEY, ghostsCaptured);
            playerData.AddField(PLAYER_UTILITIES_DEPLOYED_KEY, utilitiesDeployed);
        }

        /// <summary>
        /// Each stat defaults to 0 when its field is missing.
        /// </summary>
        public void LoadStats(JSONObject data)
        {
            totalCurrencyEarned = (int)JSONObject.GetNumber(data.GetField(PLAYER_EARNED_CURRENCY_KEY), 0);
            totalPremiumCurrencyEarned = (int)JSONObject.GetNumber(data.GetField(PLAYER_EARNED_PREMIUM_CURRENCY_KEY), 0);
            timeSpentInGame = (int)JSONObject.GetNumber(data.GetField(PLAYER_TIME_IN_GAME_KEY), 0);
            bestAccuracy = (int)JSONObject.GetNumber(data.GetField(PLAYER_BEST_ACCURACY_KEY), 0);
            quickestBattle = (int)JSONObject.GetNumber(data.GetField(PLAYER_QUICKEST_BATTLE_KEY), 0);
            totalAccuracy = (int)JSONObject.GetNumber(data.GetField(PLAYER_TOTAL_ACCURACY_KEY), 0);
            ghostsFought = (int)JSONObject.GetNumber(data.GetField(PLAYER_GHOSTS_FOUGHT_KEY), 0);
            ghostsCaptured = (int)JSONObject.GetNumber(data.GetField(PLAYER_GHOSTS_CAPTURED_KEY), 0);
            utilitiesDeployed = (int)JSONObject.GetNumber(data.GetField(PLAYER_UTILITIES_DEPLOYED_KEY), 0);
        }
    } 
}
