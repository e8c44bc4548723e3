/*
 * Scene singleton holding per-ghost-type tables of DifficultyStats and applying the chosen entry:
 * setting GhostType or GhostDifficulty looks up
 * behaviourDifficultiesList[type].DifficultyStats[level] and assigns it to CurrentDifficulty,
 * which also refills health on the CommonStats component of the same object. Awake must run before
 * either setter, since it publishes the instance and fetches the CommonStats and
 * DifficultyMultipliers components they use. GenerateGhostDifficulty picks a random level near one
 * scaled from the player's level.
 */
using UnityEngine;

public class DifficultyManager : MonoBehaviour 
{
    #region Ghost Behaviour Difficulties

    /// <summary>
    /// Inspector-editable pairing of a ghost type with its DifficultyStats array, indexed by
    /// difficulty level.
    /// </summary>
    [System.Serializable]
    public class GhostBehaviourDifficulties
    {
        [SerializeField]
        private DifficultyStats[] difficultyStats;

        [SerializeField]
        private GhostType ghostType = GhostType.Tank;

        public DifficultyStats[] DifficultyStats
        {
            get { return difficultyStats; }
        }

        public GhostType GhostType
        {
            get { return ghostType; }
        }
    }

    #endregion

    #region Variables

    /// <summary>
    /// Indexed by (int)GhostType, so the array order must match the enum order; the lookups here
    /// never read each entry's own ghostType field.
    /// </summary>
    [SerializeField]
    private GhostBehaviourDifficulties[] behaviourDifficultiesList;

    public DifficultyStats CurrentDifficulty
    {
        get
        {
            return currentDifficulty;
        }
        set
        {
            currentDifficulty = value;
            // Health and MaxHealth both take the new level's MaxHealth, so every change of
            // difficulty restores full health.
            healthStats.Health = healthStats.MaxHealth = currentDifficulty.MaxHealth;
        }
    }

    public GhostType GhostType
    {
        set
        {
            // With the inspector override on, the clamped SpecificDifficulty (0 to 15) replaces
            // the current level; otherwise the last assigned GhostDifficulty is reused for the new
            // type.
            if (UseSpecificDifficulty)
            {
                ghostDifficulty = Mathf.Clamp(SpecificDifficulty, 0, 15);
            }

            ghostType = value;
            difficultyMultipliers.CurrentType = ghostType;

            CurrentDifficulty = behaviourDifficultiesList[(int)ghostType].DifficultyStats[ghostDifficulty];
        }
    }

    public int GhostDifficulty
    {
        get
        {
            return ghostDifficulty;
        }
        set
        {
            ghostDifficulty = value;
            // Uses the last assigned ghost type, Evader until one is set; value is not
            // range-checked and must be a valid index into that type's table.
            CurrentDifficulty = behaviourDifficultiesList[(int)ghostType].DifficultyStats[ghostDifficulty];
        }
    }

    private static DifficultyManager s_Instance = null;

    private GhostType ghostType = GhostType.Evader;

    private DifficultyStats currentDifficulty;
    private CommonStats healthStats;

    private int ghostDifficulty;

    private DifficultyMultipliers difficultyMultipliers;

    [SerializeField]
    private int SpecificDifficulty = 0;

    [SerializeField]
    private bool UseSpecificDifficulty = false;

    #endregion

    public static DifficultyManager Instance
    {
        get
        {
            // Logs an error but still returns null when Awake has not run yet.
            if (s_Instance == null)
            {
                Debug.LogError("Trying to access the DifficultyManager before it is set up.");
            }

            return s_Instance;
        }
    }

    private void Awake()
    {
        s_Instance = this;

        healthStats = gameObject.GetComponent<CommonStats>();
        difficultyMultipliers = gameObject.GetComponent<DifficultyMultipliers>();
    }

    public int GenerateGhostDifficulty()
    {
        int playerLevel = MissionController.Instance.PlayerLevel.LevelNumber;
        // The level count comes from the first type's table only.
        int difficultyStatsLength = behaviourDifficultiesList[0].DifficultyStats.Length;
        // Maps player level linearly onto level indices: with MaxPlayerLevel 30, 16 levels and
        // player level 15, (14 / 29) * 15 = 7.24, rounded to 7.
        int ghostDifficulty = (int)Mathf.Round((playerLevel - 1) / (MissionController.Instance.MaxPlayerLevel - 1f) * (difficultyStatsLength - 1));
        // Rolls 1-10 pick a random level below the base, 11-25 one below, 26-75 the base, 76-90
        // one above and 91-100 two above.
        int randomChance = NGUITools.RandomRange(1, 100);
        int returnedDifficulty = 0;

        if (randomChance <= 10)
        {
            // At base 0 this range ends below its start; the clamp below keeps the result at 0 or
            // above.
            returnedDifficulty = NGUITools.RandomRange(0, ghostDifficulty - 1);
        }
        else if (randomChance <= 25)
        {
            returnedDifficulty = ghostDifficulty - 1;
        }
        else if (randomChance <= 75)
        {
            returnedDifficulty = ghostDifficulty;
        }
        else if (randomChance <= 90)
        {
            returnedDifficulty = ghostDifficulty + 1;
        }
        else if (randomChance <= 100)
        {
            returnedDifficulty = ghostDifficulty + 2;
        }

        // For example base 15 of 16 levels plus 2 gives 17, clamped to 15; base 0 minus 1 gives
        // -1, clamped to 0.
        returnedDifficulty = Mathf.Clamp(returnedDifficulty, 0, difficultyStatsLength - 1);

        return returnedDifficulty;
    }
	
    /// <summary>
    /// Returns the raw table for a ghost type index, with no range check.
    /// </summary>
    public DifficultyStats[] GetDifficultyForIndex(int index)
    {
        return behaviourDifficultiesList[index].DifficultyStats;
    } 
}
