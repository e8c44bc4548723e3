using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Scene singleton holding the wave list, the player's position in it, reward multipliers and the
/// lock flag.
/// </summary>
public class GhostWaveManager : MonoBehaviour
{
    //Swrve name
    private const string GHOST_WAVES_CONFIG = "GHOST.WAVES.CONFIG";

    private const string MULTIPLIER_PC = "MULT.PC";
    private const string MULTIPLIER_BB = "MULT.BB";
    private const string WAVE_CONST = "WAVE.";

    //Tuple Name = ints, Tuple Level = ints, Regex.Match checks that all 4 chars are ints
    private const string regexSubPattern = @"(\[)(\d+)(,)(\d+)(\])";

    private static GhostWaveManager s_Instance = null;
    [SerializeField]
    private bool resetWaveProgress = false;//This is just a test to help you reset the wave manager back to zero

    //This is the index to determine where the player is in successive waves
    [SerializeField]
    private int currentWaveIndex = 0;

    [SerializeField]
    private bool isStayPuftLocked = true;

    //This is just used to give feedback to the GUI for the just compled wave
    private int justCompletedWaveIndex = 0;

    //The base petty cash is always 100, so add 100 for each wave you add in the list
    [SerializeField]
    private int pettyCashWaveMultiplier = 100;

    //The baase buster bucks awarded for completing a wave
    [SerializeField]
    private int busterBucksWaveMultiplier = 1;

    [SerializeField]
    private List<GhostWave> waveList = new List<GhostWave>();
    
    /// <summary>
    /// Logs an error when accessed before Awake, but still returns null.
    /// </summary>
    public static GhostWaveManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                Debug.LogError("You are trying to access the ghost wave manager before it is set up!");
            }
            return s_Instance;
        }
    }

    public bool IsWaveComplete
    {
        get
        {
            // Progress is truncated to an int, so only a fully captured or completed wave reports
            // exactly 100.
            return WaveProgress == 100;
        }
    }
    
    //Percentage of the current wave completion
    public int WaveProgress
    {
        get
        {
            return CurrentWave.Progress;
        }
    }

    public bool IsStayPuftLocked
    {
        get
        {
            // Both the saved flag and the wave index must allow it, e.g. with appear-after wave 2
            // it stays locked through index 2.
            return isStayPuftLocked && currentWaveIndex <= StayPuftStats.Instance.StayPuftAppearsAfterWave;
        }
    }
    
    public int CurrentWaveIndex
    {
        get
        {
            return currentWaveIndex;
        }
    }

    public GhostWave JustCompletedWave
    {
        get
        {
            // Valid only after CurrentWaveCompleted has run at least once; before that it returns
            // wave 0.
            return waveList[justCompletedWaveIndex];
        }
    }
    public int JustCompletedWaveIndex
    {
        get
        {
            return justCompletedWaveIndex;
        }
    }

    public bool IsFinalWave
    {
        get
        {
            return currentWaveIndex == (waveList.Count - 1);
        }
    }

    //The current wave that the player is on
    public GhostWave CurrentWave
    {
        get
        {
            return waveList[currentWaveIndex];
        }
    }
    
    
    public List<GhostWave> WaveList
    {
        get
        {
            return waveList;
        }
    }

    public int BusterBucksWaveMultiplier
    {
        get
        {
            return busterBucksWaveMultiplier;
        }
    }

    public int PettyCashWaveMultiplier
    {
        get
        {
            return pettyCashWaveMultiplier;
        }
    }
    
    
    private void Awake()
    {
        // Set in Awake so other objects reading Instance in their Start find it set.
        s_Instance = this;
        
        //Setup swrve listener
        AnalyticsManager.ItemsConfigurationUpdated += ResourcesUpdated;
        BRATEVELEventManager.Instance.AddListener(PowerUpUsed, BRATEVELEventDefines.POWERUP_ENABLED);
    }

    void Start()
    {
        // Applies any already-received remote configuration at startup, not just on later updates.
        ResourcesUpdated();
    }

    private void Update()
    {
        TestResetWaveProgress();
        // Throws if the wave list is empty or the index is past its end.
        CurrentWave.Update();
    }


    private void TestResetWaveProgress()
    {
    }

    //This method is called by the particle system when all the ghosts are shooting their way out
    public void CurrentWaveCompleted()
    {
        justCompletedWaveIndex = currentWaveIndex;
        // The index stops at the final wave; finishing it resets that wave's captures so it can be
        // replayed.
        if (currentWaveIndex < waveList.Count - 1)
        {
            currentWaveIndex++;

            // Unlocking is one-way; nothing here sets the flag back to true.
            if (currentWaveIndex > StayPuftStats.Instance.StayPuftAppearsAfterWave)
            {
                isStayPuftLocked = false;
            }

        }
        else
        {
            waveList[currentWaveIndex].ResetProgress();
        }
        AnalyticsManager.Instance.LogJustCompletedWaveEvents();
    }
    /**************************    SERIALIZATION     ******************************/
    public JSONObject Serialize()
    {
        JSONObject jWaveManager = new JSONObject(JSONObject.Type.OBJECT);
        JSONObject jWaves = new JSONObject(JSONObject.Type.ARRAY);
        
        jWaveManager.AddField(GhostWaveDefines.CURRENT_WAVE, currentWaveIndex);
        jWaveManager.AddField(GhostWaveDefines.IS_STAYPUFT_LOCKED, isStayPuftLocked);
        for (int waveIndex = 0; waveIndex < waveList.Count; waveIndex++)
        {
            jWaves.Add(waveList[waveIndex].Serialize());
        }

        jWaveManager.AddField(GhostWaveDefines.GHOST_WAVES, jWaves);
        return jWaveManager;
    }
    
    public void Deserialize(JSONObject jWaveManager)
    {
        if (jWaveManager != null && !resetWaveProgress)
        {
            // A saved index past the list end (the list got shorter) is held at the final wave.
            currentWaveIndex = Mathf.Clamp((int)JSONObject.GetNumber(jWaveManager.GetField(GhostWaveDefines.CURRENT_WAVE)), 0, waveList.Count - 1);
            isStayPuftLocked = JSONObject.GetBoolean(jWaveManager.GetField(GhostWaveDefines.IS_STAYPUFT_LOCKED), isStayPuftLocked);
            // Saved waves are matched by position; extra saved entries are dropped and waves
            // without a save keep their defaults.
            DeserializeWaves(jWaveManager.GetField(GhostWaveDefines.GHOST_WAVES));
        }
        else if (resetWaveProgress)
        {
            // The flag skips exactly one load, then clears itself so later loads apply normally.
            resetWaveProgress = false;
        }
    }
    
    private void DeserializeWaves(JSONObject jWaves)
    {
        if (jWaves != null && jWaves.type == JSONObject.Type.ARRAY)
        {
            for (int waveIndex = 0; waveIndex < jWaves.list.Count; waveIndex++)
            {
                JSONObject jWave = (JSONObject)jWaves.list[waveIndex];
                if (waveIndex < waveList.Count)
                {
                    waveList[waveIndex].Deserialize(jWave);
                }
            }
        }
        else
        {
            Debug.LogError("jWaves is null or not an array");
        }
    }
    //Swrve callback
    private void ResourcesUpdated()
    {
        JSONObject ghostWavesItem = AnalyticsManager.GetItemParams(GHOST_WAVES_CONFIG);
        if (ghostWavesItem == null)
        {
            Debug.LogWarning("No wave or invalid data exists in SWRVE!");
            return;
        }
        
        JSONObject jMultiplierPC = ghostWavesItem.GetField(MULTIPLIER_PC);
        JSONObject jMultiplierBB = ghostWavesItem.GetField(MULTIPLIER_BB);

        // Missing multipliers keep their current values.
        busterBucksWaveMultiplier = (int)JSONObject.GetNumber(jMultiplierBB, busterBucksWaveMultiplier);
        pettyCashWaveMultiplier = (int)JSONObject.GetNumber(jMultiplierPC, pettyCashWaveMultiplier);
        for (int i = 0; i < waveList.Count; i++)
        {
            // Keys are "WAVE.0", "WAVE.1" and so on, matching list positions.
            string waveString = WAVE_CONST+i.ToString();
            if (ghostWavesItem.HasField(waveString))
            {
                string swrveString = JSONObject.GetString(ghostWavesItem.GetField(waveString));
                //FORMAT IS 2[0,0][1,1]
                if (!string.IsNullOrEmpty(swrveString))
                {
                    int numTuplesInWave = 0;
                    // Only the first character is the count, so at most 9 tuples per wave.
                    bool isNumTupleValid = int.TryParse(swrveString.Substring(0,1), out numTuplesInWave);
                    // Six characters is the shortest string holding a count and one tuple.
                    if (isNumTupleValid && swrveString.Length >= 6)
                    {
                        // Drops the count digit; the tuples follow.
                        swrveString = swrveString.Substring(1, swrveString.Length - 1);
                        //Create a regex string where each tuple is added on
                        string regexString = string.Empty;
                        for (int x = 0; x < numTuplesInWave; x++)
                        {
                            regexString += regexSubPattern;
                        }
                        Regex pattern = new Regex(regexString, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        // Unanchored, so extra trailing text still matches; each tuple's numbers are
                        // read from the match's groups, so they may have several digits.
                        Match m = pattern.Match(swrveString);

                        if (m.Success)
                        {
                            //Create the new waves
                            JSONObject newWave = new JSONObject(JSONObject.Type.OBJECT);
                            JSONObject newTupleList = new JSONObject(JSONObject.Type.ARRAY);
                            for (int tupleIndex = 0; tupleIndex < numTuplesInWave; tupleIndex++)
                            {
                                //Created the new tuples
                                JSONObject tuple = new JSONObject(JSONObject.Type.OBJECT);
                                // Tuple k's five groups start at k*5+1: group k*5+2 is the name and
                                // k*5+4 the level, e.g. in "[2,12]" they are 2 and 12.
                                tuple.AddField(GhostWaveDefines.GHOST_NAME, int.Parse(m.Groups[tupleIndex*5 + 2].Value));
                                tuple.AddField(GhostWaveDefines.GHOST_LEVEL, int.Parse(m.Groups[tupleIndex * 5 + 4].Value));
                                newTupleList.Add(tuple);
                            }
                            newWave.AddField(GhostWaveDefines.WAVE_TUPLES, newTupleList);
                            // Only waves after the current one accept this; the others ignore it.
                            waveList[i].DeserializeSWRVE(newWave);
                        }
                    }
                    else
                    {
                        Debug.Log("The first char in the string is not a number.");
                    }
                }
            }
        }
        

    }

    /// <summary>
    /// Counts go to whichever wave is current when the event fires; returning false matches the
    /// other event handlers here.
    /// </summary>
    public bool PowerUpUsed(object obj)
    {
        // The event payload must be a boxed int, or the unbox throws.
        int powerUpUsedInt = (int)obj;

        if (powerUpUsedInt == (int)PowerUpEnum.PowerUpsEnum.BOMB)
        {
            CurrentWave.ProtonBombsUsed += 1;
        }
        else if (powerUpUsedInt == (int)PowerUpEnum.PowerUpsEnum.STUN)
        {
            CurrentWave.StasisBeamsUsed += 1;
        }
        return false;
    }
    /*****************  EDITOR SPECIFIC CALLS *************************/
    //This is the initial load to show the wave editor
    public void DeserializeEditor(JSONObject jWaveManager)
    {
        if (jWaveManager != null)
        {
            DeserializeWavesEditor(jWaveManager.GetField(GhostWaveDefines.GHOST_WAVES));
        }
    }
    //This is a special case loading for the editor window
    private void DeserializeWavesEditor(JSONObject jWaves)
    {
        if (jWaves != null && jWaves.type == JSONObject.Type.ARRAY)
        {
            //Clear the original wave list because in the editor you need to add a new wave
            waveList.Clear();
            for (int waveIndex = 0; waveIndex < jWaves.list.Count; waveIndex++)
            {
                JSONObject jWave = (JSONObject)jWaves.list[waveIndex];
                GhostWave ghostWave = new GhostWave();
                waveList.Add(ghostWave);

                ghostWave.DeserializeEditor(jWave);
            }
        }
        else
        {
            Debug.LogError("jWaves is null or not an array");
        }
    }
}
