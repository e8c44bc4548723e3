/*
 * Counts every ghost that passes the base win filter, one progress step each.
 */
using UnityEngine;

public class BustNGhostsInNTimeInDangerZoneMission : BustNGhostsMission
{
    protected override void GhostBusted( BattleResultData battleResultData )
    {
        CurrentProgress++;
    }
}
