/*
 * Counts ghosts busted within a sliding time window. Each counted bust's time is stored, and
 * entries older than catchGhostsInSeconds at the moment of a new bust are dropped, with progress
 * reduced to match. Serialize and Deserialize persist the timestamps as DateTime binary values, so
 * the window carries over between saves.
 */
using System;
using System.Collections;
using UnityEngine;

public class BustNGhostsInNTimeMission : BustNGhostsMission
{
    [SerializeField]
    private float catchGhostsInSeconds = 24*60*60; // every seconds in a day
    /// <summary>
    /// Holds DateTime values, oldest first. GhostBusted adds one entry per progress increment and
    /// removes one per decrement.
    /// </summary>
    private ArrayList ghostBustedTimeStamps = new ArrayList();

    public override void Deserialize(JSONObject jMission)
    {
        base.Deserialize(jMission);

        JSONObject timeStamps = jMission.GetField(MissionDefines.MISSION_GHOST_BUSTED_TIMESTAMPS);
        if(timeStamps)
        {
            foreach(JSONObject t in timeStamps.list)
            {
                // Reverses the ToBinary encoding written by Serialize. Entries keep their saved
                // order, so index 0 remains the oldest.
                ghostBustedTimeStamps.Add(DateTime.FromBinary((long)JSONObject.GetNumber(t)));
            }
        }
    }

    public override JSONObject Serialize()
    {
        JSONObject j = base.Serialize();

        JSONObject timeStamps = new JSONObject(JSONObject.Type.ARRAY);
        foreach(DateTime t in ghostBustedTimeStamps)
        {
            timeStamps.Add(new JSONObject(t.ToBinary().ToString()));
        }
        j.AddField(MissionDefines.MISSION_GHOST_BUSTED_TIMESTAMPS, timeStamps);

        return (j);
    }

    protected override void GhostBusted( BattleResultData battleResultData )
    {
        // With no progress there is nothing to prune, so the first bust simply starts the window.
        if(0 == CurrentProgress)
        {
            ghostBustedTimeStamps.Add(DateTime.Now);

            CurrentProgress++;
        }
        else
        {
            TimeSpan currentTimeSpan = (DateTime.Now-(DateTime)ghostBustedTimeStamps[0]);
            // Example: with a window of 86400 s and an oldest entry 25 hours old, that entry is
            // removed and progress drops by one. The loop then tests the next oldest. It stops
            // once progress reaches zero, so index 0 is never read from an emptied list.
            while(currentTimeSpan.TotalSeconds > this.catchGhostsInSeconds) {

                // remove record
                ghostBustedTimeStamps.RemoveAt(0);
                CurrentProgress--;

                if(CurrentProgress > 0) {
                    currentTimeSpan = (DateTime.Now-(DateTime)ghostBustedTimeStamps[0]);
                }
                else {
                    break;
                }
            }

            // The new bust is appended after pruning, so it counts even when every older entry has
            // expired.
            ghostBustedTimeStamps.Add(DateTime.Now);

            CurrentProgress++;
        }
    }
}
