/*
 * Counts a qualifying bust only when the result reports the literal text "false" for overheating.
 */
using UnityEngine;

public class BustNGhostsNoOverheatMission : BustNGhostsMission
{
    protected override void GhostBusted( BattleResultData battleResultData )
    {
        if ( battleResultData.GetValueWithKey( BattleResultData.DID_OVERHEAT ).ToString() == "false") {
            CurrentProgress ++;
        }
    }
}
