using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One wave's ghost list plus its play stats; saved per wave and rebuilt from the editor file or
/// remote configuration.
/// </summary>
[System.Serializable]
public class GhostWave
{
    [SerializeField]
    private bool isWaveComplete = false;

    //Stats recording
    [SerializeField]
    private float timeSpentInWave = 0f;
    [SerializeField]
    public int protonBombsUsed = 0;
    [SerializeField]
    public int stasisBeamsUsed = 0;

    //A list containing the ghost AND its level to be spawned
    [SerializeField]
    private List<GhostLevelTuple> ghostLevelTupleList = new List<GhostLevelTuple>();

    [SerializeField]
    private string newsPaperTitle = "Title";

    /// <summary>
    /// Not serialized; recomputed from the capture flags by SetWaveProgression after each capture
    /// or load.
    /// </summary>
    private int waveProgression = 0;
    public GhostWave()
    {
    }

    public int Progress
    {
        get
        {
            return waveProgression;
        }
    }
    
    //These are the public variables exposed to manipulate the award values for getting through a wave
    public int BusterBucksReward
    {
        get
        {
            // Depends only on ghost count, e.g. 5 ghosts with multiplier 1 gives 5.
            return ghostLevelTupleList.Count * GhostWaveManager.Instance.BusterBucksWaveMultiplier;;
        }
    }
    public int PettyCashReward
    {
        get
        {
            // Waves are matched by reference, so a wave not in the manager's list gives 0 and a
            // reward of 0.
            int waveNumber = GhostWaveManager.Instance.WaveList.IndexOf(this) + 1;//Index starts at 0
            
            // With multiplier 100 the third wave pays 300.
            return waveNumber * GhostWaveManager.Instance.PettyCashWaveMultiplier;
        }
    }
    
    //The count of how many ghosts are in this wave
    public int GhostCount
    {
        get
        {
            return ghostLevelTupleList.Count;
        }
    }
    
    public List<GhostLevelTuple> GhostLevelTupleList
    {
        get
        {
            return ghostLevelTupleList;
        }
    }

    public string NewsPaperTitle
    {
        get
        {
            return newsPaperTitle;
        }
    }

    /// <summary>
    /// Stored in seconds but returned in whole minutes, truncated, so 119 seconds reads as 1.
    /// </summary>
    public int TimeSpentInWave
    {
        get
        {
            return (int)(timeSpentInWave / 60f);
        }
    }

    public int ProtonBombsUsed
    {
        get
        {
            return protonBombsUsed;
        }
        set
        {
            protonBombsUsed = value;
        }
    }

    public int StasisBeamsUsed
    {
        get
        {
            return stasisBeamsUsed;
        }
        set
        {
            stasisBeamsUsed = value;
        }
    }

    public void Update()
    {
        // Called only for the manager's current wave, so time builds up only while that wave is
        // active.
        timeSpentInWave += Time.deltaTime;
    }
    
    //This is the callback when a ghost gets captured when spawned from the wave manager
    public void GhostCapturedWithIndex(int ghostTupleIndex)
    {
        // A negative index is not caught here and throws from the list indexer.
        if (ghostTupleIndex < ghostLevelTupleList.Count)
        {
            ghostLevelTupleList[ghostTupleIndex].IsCaptured = true;
        }
        else
        {
            Debug.Log("The index " + ghostTupleIndex + " is out of bounds ");

        }
        //Update the wave progression
        SetWaveProgression();
    }
    /// <summary>
    /// Clears per-ghost progress and the completion flag; time and power-up counts are kept.
    /// </summary>
    public void ResetProgress()
    {
        foreach (GhostLevelTuple ghostLevelTuple in ghostLevelTupleList)
        {
            ghostLevelTuple.ResetProgress();
        }
        isWaveComplete = false;
        SetWaveProgression();
    }
    /**************************    SERIALIZATION     ******************************/
    public JSONObject Serialize()
    {
        JSONObject jWave = new JSONObject(JSONObject.Type.OBJECT);
        //ghost tuple list
        JSONObject jTupleList = new JSONObject(JSONObject.Type.ARRAY);
        for (int ghostLevelIndex = 0; ghostLevelIndex < ghostLevelTupleList.Count; ghostLevelIndex++)
        {
            jTupleList.Add(ghostLevelTupleList[ghostLevelIndex].Serialize());
        }
        // The newspaper title is not written here; it only comes from the editor data.
        jWave.AddField(GhostWaveDefines.WAVE_TIME_SPENT, timeSpentInWave);
        jWave.AddField(GhostWaveDefines.BOMBS_USED, protonBombsUsed);
        jWave.AddField(GhostWaveDefines.STASIS_USED, stasisBeamsUsed);
        jWave.AddField(GhostWaveDefines.WAVE_TUPLES, jTupleList);
        
        return jWave;
    }
    /// <summary>
    /// A wave already flagged complete keeps its current tuples and stats and only refreshes
    /// progression.
    /// </summary>
    public void Deserialize(JSONObject jWave)
    {
        if (!isWaveComplete)
        {
            JSONObject jTupleList = jWave.GetField(GhostWaveDefines.WAVE_TUPLES);
            // Each missing field falls back to the value already held, so a partial save leaves
            // the rest unchanged.
            timeSpentInWave = (float)JSONObject.GetNumber(jWave.GetField(GhostWaveDefines.WAVE_TIME_SPENT), timeSpentInWave);
            stasisBeamsUsed = (int)JSONObject.GetNumber(jWave.GetField(GhostWaveDefines.STASIS_USED), stasisBeamsUsed);
            protonBombsUsed = (int)JSONObject.GetNumber(jWave.GetField(GhostWaveDefines.BOMBS_USED), protonBombsUsed);
            // Updates the existing tuples in place, so the ghost mix stays as configured and only
            // saved state is applied.
            DeserializeTuples(jTupleList, false);
        }
        // Completion must be set before progression, because progression reads the flag to force
        // 100.
        CheckForWaveCompletion();
        SetWaveProgression();
    }
    
    /// <summary>
    /// Once set, the flag is cleared only by ResetProgress, so a completed wave stays complete.
    /// </summary>
    private void CheckForWaveCompletion()
    {
        if (!isWaveComplete)
        {
            //Only need to check this if it ins't already complete
            for (int i = 0; i < ghostLevelTupleList.Count; i++)
            {
                if (!ghostLevelTupleList[i].IsCaptured)
                {
                    return;
                }
            }
            isWaveComplete = true;
        }
            
    }
    
    //This is just to set the progression bar
    private void SetWaveProgression()
    {
        if (!isWaveComplete)
        {
            int numCaptured = 0;
            for (int i = 0; i < ghostLevelTupleList.Count; i++)
            {
                if (ghostLevelTupleList[i].IsCaptured)
                {
                    numCaptured++;
                }
            }
            // With 3 of 4 captured this gives 75; an empty list divides 0 by 0, a NaN cast to int.
            waveProgression = (int)(((float)numCaptured / (float)ghostLevelTupleList.Count) * 100f);
        }
        else
        {
            waveProgression = 100;
        }
    }

    //Deserialize method for the editor window
    public void DeserializeEditor(JSONObject jWave)
    {
        newsPaperTitle = JSONObject.GetString(jWave.GetField(GhostWaveDefines.NEWSPAPER_TITLE), newsPaperTitle);
        
        JSONObject jTupleList = jWave.GetField(GhostWaveDefines.WAVE_TUPLES);
        DeserializeTuples(jTupleList, true);
    }

    /// <summary>
    /// Remote retuning only touches waves after the current one, so the wave in play and those
    /// behind it keep their ghosts.
    /// </summary>
    public void DeserializeSWRVE(JSONObject jWave)
    {
        if (GhostWaveManager.Instance.WaveList.IndexOf(this) > GhostWaveManager.Instance.CurrentWaveIndex)
        {
            JSONObject jTupleList = jWave.GetField(GhostWaveDefines.WAVE_TUPLES);
            DeserializeTuples(jTupleList, true);
        }
            
    }

    /// <summary>
    /// With isNewListRequired the list is rebuilt from the JSON; otherwise only entries already
    /// present are updated and extra JSON entries are ignored.
    /// </summary>
    private void DeserializeTuples(JSONObject jGhostLevelTupleArray, bool isNewListRequired)
    {
        // A missing or non-array field leaves the list untouched, even when a new list was
        // requested.
        if (jGhostLevelTupleArray != null && jGhostLevelTupleArray.type == JSONObject.Type.ARRAY)
        {
            //For waves that have been completed, don't need to recreate the wave because the new wave will have a different
            //ghost mix
            if (isNewListRequired)
            {
                ghostLevelTupleList = new List<GhostLevelTuple>();
            }
            for (int i = 0; i < jGhostLevelTupleArray.list.Count; i++)
            {
                JSONObject jGhostLevel = (JSONObject)jGhostLevelTupleArray.list[i];
                //Don't need to create new ghost levels, these will be the same from the new wave
                if (isNewListRequired)
                {
                    GhostLevelTuple tuple = new GhostLevelTuple();
                    // Added before Deserialize runs, so a tuple that fails to read is still left
                    // in the list.
                    ghostLevelTupleList.Add(tuple);
                    tuple.Deserialize(jGhostLevel);
                }
                else if (i < ghostLevelTupleList.Count)
                {
                    GhostLevelTuple tuple = ghostLevelTupleList[i];
                    tuple.Deserialize(jGhostLevel);
                }
            }
        }
    }
}
