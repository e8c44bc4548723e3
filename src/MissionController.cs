/*
 * Owns the mission list and player leveling. Start indexes missions by UID, groups them by star
 * count, restores or defaults three tracked missions, and sets up the incomplete tracked ones. It
 * also queues completed missions not yet shown and rebuilds the level from the stars of finished
 * missions. GetJustCompletedMission drains that queue, marks missions over and refills tracked
 * slots. Newly tracked missions start listening only after SetupNewlyTrackedMissions. Level
 * rewards come from the inspector and can be overridden by remote item parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0414
public class MissionController : MonoBehaviour
{
    #region constant strings
    private const string LEVEL_UP_UI_PATH = "UI/Level Up UI";

    private const string AB_LEVEL_UP_BONUSES = "LEVELING.BONUSES";
    private const string AB_LEVEL_UP_BONUS_PREFIX = "LEVEL.";
    #endregion

    [SerializeField]
    private Mission[] missions;
    private Dictionary<string, Mission> missionsDictionary = new Dictionary<string, Mission>();
    [SerializeField]
    private LevelData[] playerLevels;
    [SerializeField]
    private LevelInfo playerLevel = new LevelInfo();
    /// <summary>
    /// Always three slots; SwapTrackedMission by index accepts only indices 0 to 2.
    /// </summary>
    private Mission[] trackedMissions = new Mission[3];
    private List<Mission> star1Missions = new List<Mission>();
    private List<Mission> star2Missions = new List<Mission>();
    private List<Mission> star3Missions = new List<Mission>();
    /// <summary>
    /// Missions whose completion has not been shown yet. Each is dequeued once by
    /// GetJustCompletedMission.
    /// </summary>
    private Queue missionsJustCompletedQueue = new Queue();
    private int starsEarnedTotal = 0;
    private bool haveTrackedMissionsUpdated = true;
    /// <summary>
    /// Missions placed in tracked slots since the last SetupNewlyTrackedMissions; their Setup waits
    /// until that call.
    /// </summary>
    private List<Mission> newTracked = new List<Mission>();
    private static MissionController s_Instance;

    public LevelInfo PlayerLevel { get { return playerLevel; } }
    /// <summary>
    /// Example: at level 3 this reads playerLevels[1]. LevelNumber must be at least 2 for the index
    /// to be valid.
    /// </summary>
    public int LevelCash { get { return playerLevels[PlayerLevel.LevelNumber - 2].PettyCashReward; } }
    public int LevelBucks { get { return playerLevels[PlayerLevel.LevelNumber - 2].BusterBucksReward; } }
    public int MaxPlayerLevel { get { return playerLevels.Length; } }
    public Mission[] TrackedMissions { get { return trackedMissions; } }
    public Mission[] Missions { get { return missions; } }
    public List<Mission> Star1Missions { get { return star1Missions; } }
    public List<Mission> Star2Missions { get { return star2Missions; } }
    public List<Mission> Star3Missions { get { return star3Missions; } }
    public int StarsEarnedTotal
    {
        get { return starsEarnedTotal; }
        private set { starsEarnedTotal = value; }
    }
    public bool HasJustCompletedMissions { get { return (missionsJustCompletedQueue.Count > 0); } }
    public bool HaveTrackedMissionsUpdated
    {
        get { return haveTrackedMissionsUpdated; }
        set { haveTrackedMissionsUpdated = value; }
    }

    public int CompletedMissions
    {
        get
        {
            int completed = 0;
            foreach(Mission m in missions)
            {
                if(m.IsCompleted) ++completed;
            }
            return completed;
        }
    }

    /// <summary>
    /// Set in Awake; reading it earlier logs an error and returns null.
    /// </summary>
    public static MissionController Instance
    {
        get
        {
            if(s_Instance == null)
                Debug.LogError("You are trying to access the Mission controller before it is set up.");
            return s_Instance;
        }
    }

    private void Awake()
    {
        s_Instance = this;
        AnalyticsManager.ItemsConfigurationUpdated += ResourcesUpdated;
    }

    // Use this for initialization
    private void Start()
    {
        // Initialize player level
        playerLevel.ChangeLevel(playerLevels[0], 1);

        foreach(Mission m in missions)
        {
            this.missionsDictionary[m.UID] = m;
            // Completed missions are not subscribed, so MissionUpdated only hears from missions
            // still in progress.
            if(!m.IsCompleted) {
                m.MissionUpdated += MissionUpdated;
            }

            // A mission whose star count is not 1, 2 or 3 goes into no star list.
            if(m.Stars == 1) {
                this.Star1Missions.Add(m);
            }
            else if(m.Stars == 2) {
                this.Star2Missions.Add(m);
            }
            else if(m.Stars == 3) {
                this.Star3Missions.Add(m);
            }
        }

        // With no saved list, the first three missions are tracked, which requires at least three
        // missions.
        if(!LoadTrackedMissions())
        {
            for(int i = 0; i < 3; i++)
            {
                this.trackedMissions[i] = this.missions[i];
            }
        }

        foreach(Mission m in missions) {
            // Only tracked, incomplete missions listen for events now. Others get Setup later,
            // when they are swapped in and SetupNewlyTrackedMissions runs.
            if ( !m.IsCompleted && IsTrackedMission(m)) {
                m.Setup();
            }
            // IsOver is set only when a mission is dequeued for display, so a completed mission
            // that is not yet over is queued again here.
            if(m.IsCompleted && !m.IsOver) {
                missionsJustCompletedQueue.Enqueue(m);
            }
        }

        // Runs after loading, so the level reflects missions already over. AddStar(true) skips the
        // level-up event and sound.
        CalculatePlayerLevel();

        // Applies remote reward overrides now, as well as on later configuration updates.
        ResourcesUpdated();
    }

    private void OnDestroy()
    {
        AnalyticsManager.ItemsConfigurationUpdated -= ResourcesUpdated;
    }

    public Mission GetJustCompletedMission()
    {
        Mission m = null;
        if(HasJustCompletedMissions)
        {
            m = missionsJustCompletedQueue.Dequeue() as Mission;
            // Marking it over is what lets CalculatePlayerLevel count its stars on a later start.
            m.IsOver = true;
            SwapTrackedMissionIfCompleted(m);
        }
        else
        {
            Debug.LogError("Just Mission Queue is empty");
        }
        return m;
    }

    /**
     * return boolean designates whether you leveled up or not
     */
    public bool AddStar(bool init = false)
    {
        StarsEarnedTotal++;
        playerLevel.StarsRemainingToLevel--;
        // Each star lowers the count still needed for the current level. Reaching zero below the
        // last level moves to the next LevelData. Example: if level 2 needs 3 stars, the third
        // call sets the count to 0 and loads playerLevels[2] as level 3. At the last level the
        // count keeps falling below zero and no level-up happens.
        if(playerLevel.StarsRemainingToLevel == 0 && PlayerLevel.LevelNumber < MaxPlayerLevel)
        {
            if(!init)
            {
                // Queued with LevelNumber + 1 because LevelNumber still holds the old level at
                // this point.
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.LEVELED_UP, this.PlayerLevel.LevelNumber+1);
            }
            // playerLevels is zero-based, so index LevelNumber holds the data for the next level.
            PlayerLevel.ChangeLevel(playerLevels[PlayerLevel.LevelNumber], PlayerLevel.LevelNumber + 1, !init);
            return true;
        }
        return false;
    }

    public void SwapTrackedMission(int index, Mission mission)
    {
        // An out-of-range index changes nothing, but the current tracked list is still saved.
        if(index < 0 || index > 2)
        {
            Debug.LogError("Tracked mission index is out of bounds");
        }
        else
        {
            trackedMissions[index] = mission;
            haveTrackedMissionsUpdated = true;

            // Setup is deferred, so SetupNewlyTrackedMissions must be called before the new
            // mission starts listening.
            newTracked.Add(mission);
        }

        SaveTrackedMissions();
    }

    public void SwapTrackedMission(Mission oldMission, Mission newMission)
    {
        // Replaces only the first slot holding oldMission, and does nothing if it is not tracked.
        for(int i = 0; i < trackedMissions.Length; i++)
        {
            if(oldMission == trackedMissions[i])
            {
                SwapTrackedMission(i, newMission);
                break;
            }
        }
    }

    public void SetupNewlyTrackedMissions()
    {
        foreach(Mission m in newTracked)
        {
            m.Setup();
        }
        newTracked.Clear();
    }

    public void MissionUpdated(Mission mission)
    {
        // Unsubscribing on completion ensures each mission is enqueued only once through this
        // handler.
        if(mission.IsCompleted)
        {
            missionsJustCompletedQueue.Enqueue(mission);
            mission.MissionUpdated -= MissionUpdated;
        }
    }

    public bool LevelUp()
    {
        // Shows the level-up UI, loaded from Resources by path, only when completed missions are
        // waiting.
        if(this.HasJustCompletedMissions)
        {
            NGUIAtlasReplacementManager.Call("LoadMission");
            Instantiate(Resources.Load(LEVEL_UP_UI_PATH));
            return true;
        }

        return false;
    }

    public bool IsTrackedMission(Mission mission)
    {
        bool tracked = false;
        foreach(Mission m in TrackedMissions)
        {
            if(m == mission)
            {
                tracked = true;
                break;
            }
        }
        return tracked;
    }

    private void CalculatePlayerLevel()
    {
        foreach(Mission m in missions)
        {
            if(m.IsOver)
            {
                // Passing init rebuilds the level silently; each star of each finished mission
                // counts once.
                for(int i = 0; i < m.Stars; i++)
                {
                    AddStar(true);
                }
            }
        }
    }

    private void SaveTrackedMissions()
    {
        string[] encode = new string[trackedMissions.Length];
        for(int i = 0; i < encode.Length; i++)
        {
            // Saved as UIDs joined by commas in slot order; LoadTrackedMissions splits on the same
            // separator.
            encode[i] = trackedMissions[i].UID;
        }
        BRATEVELSaveLoadUtils.Instance.SaveEncryptedField(MissionDefines.MISSION_TRACKED_LIST, String.Join(",", encode));
    }

    private bool LoadTrackedMissions()
    {
        string encode = BRATEVELSaveLoadUtils.Instance.LoadEncryptedField(MissionDefines.MISSION_TRACKED_LIST, string.Empty);

        if(String.IsNullOrEmpty(encode))
        {
            return false;
        }
        else
        {
            string[] decode = encode.Split(',');

            foreach(Mission m in missions)
            {
                // A saved UID fills the slot at its saved position. Slots whose UID matches no
                // mission keep their previous value, yet the method still returns true.
                for(int i = 0; i < decode.Length; i++)
                {
                    if(decode[i] == m.UID)
                    {
                        trackedMissions[i] = m;
                    }
                }
            }
        }
        return true;
    }

    private Mission GetNonCompletedNonTrackedMission()
    {
        // Picks the first incomplete, untracked mission in inspector order, or returns null if
        // there is none.
        foreach(Mission mission in missions)
        {
            if(!mission.IsCompleted && !IsTrackedMission(mission))
            {
                return mission;
            }
        }
        Debug.LogWarning("There are no uncompleted missions that are not tracked yet");
        return null;
    }

    private void SwapTrackedMissionIfCompleted(Mission completedMission)
    {
        // Completed missions outside the tracked slots need no replacement. When no candidate
        // exists, the completed mission stays tracked.
        if(IsTrackedMission(completedMission))
        {
            Mission nonCompletedNonTrackedMission = GetNonCompletedNonTrackedMission();
            if(nonCompletedNonTrackedMission != null)
            {
                SwapTrackedMission(completedMission, nonCompletedNonTrackedMission);
            }
        }
    }

    private void ResourcesUpdated()
    {
        JSONObject levelUpBonuses = AnalyticsManager.GetItemParams( AB_LEVEL_UP_BONUSES);
        if ( null == levelUpBonuses) {
            Debug.LogWarning( "No level data exists in SWRVE!" );
        } else {
            // Entry i reads the key LEVEL.(i+1); for example, index 0 reads LEVEL.1 under
            // LEVELING.BONUSES.
            for ( int i = 0; i<playerLevels.Length; i++) {
                JSONObject reward = levelUpBonuses.GetField( AB_LEVEL_UP_BONUS_PREFIX + ( i + 1 ) );
                if ( null != reward) {
                    // Expects two comma-separated integers, petty cash first and buster bucks
                    // second; "500,5" sets 500 and 5. Other shapes are ignored, and each half is
                    // applied only if it parses.
                    string[] rewards = JSONObject.GetString( reward ).Split( ',' );
                    if ( rewards.Length == 2 ) {
                        int val;
                        bool success = Int32.TryParse( rewards[0], out val );
                        if (success) {
                            playerLevels[i].PettyCashReward = val;
                        }
                        success = Int32.TryParse( rewards[1], out val );
                        if (success) {
                            playerLevels[i].BusterBucksReward = val;
                        }
                    }
                }
            }
        }
    }

    [Serializable]
    public class LevelData
    {
        [SerializeField]
        private string levelName;
        [SerializeField]
        private int starsToLevel;
        [SerializeField]
        private int pettyCashReward;
        [SerializeField]
        private int busterBucksReward;

        public string LevelName { get { return levelName; } }
        public int PettyCashReward
        {
            get { return pettyCashReward; }
            // Clamping to the range from 0 to value turns negatives into 0 and leaves other values
            // unchanged, so -10 becomes 0.
            set { pettyCashReward = Mathf.Clamp(value, 0, value); }
        }
        public int BusterBucksReward
        {
            get { return busterBucksReward; }
            set { busterBucksReward = Mathf.Clamp(value, 0, value); }
        }
        public int StarsToLevel { get { return starsToLevel; } }
    }

    /// <summary>
    /// Tracks the current level and the stars still needed. StarsEarnedInLevel is derived as
    /// StarsToLevel minus that remaining count.
    /// </summary>
    public class LevelInfo
    {
        private LevelData levelData;
        private int levelNumber = 1;
        private int starsRemainingToLevel;

        public LevelData LevelData { get { return levelData; } }
        public int LevelNumber { get { return levelNumber; } }
        public int StarsRemainingToLevel
        {
            get { return starsRemainingToLevel; }
            set { starsRemainingToLevel = value; }
        }
        public int StarsEarnedInLevel { get { return levelData.StarsToLevel - starsRemainingToLevel; } }

        /// <summary>
        /// Resets the remaining stars to the new level's requirement. With playSound set, it also
        /// plays the level-up audio and flags a new utility if one has unlocked.
        /// </summary>
        public void ChangeLevel(LevelData levelData, int levelNumber, bool playSound = false)
        {
            starsRemainingToLevel = levelData.StarsToLevel;
            this.levelData = levelData;
            this.levelNumber = levelNumber;

            if(playSound)
            {
                AudioManager menusAudioManager = GameObject.FindGameObjectWithTag(GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
                menusAudioManager.PlayAudioQueued(AudioManager.CINEMATIC_IMPACT_FAST, AudioManager.LEVEL_UP, 0f);

                if ( PurchasableManager.Instance.NewUtilUnlocked())
                {
                    PlayerStats.Instance.NewUtil = true;
                }
            }
        }
    }
}
