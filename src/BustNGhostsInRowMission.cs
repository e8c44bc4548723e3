/*
 * Counts consecutive won battles. Each win adds one and any other outcome resets progress to zero,
 * so only an unbroken streak reaches the target.
 */
using UnityEngine;

public class BustNGhostsInRowMission : BaseBattleResultBasedMission
{

    protected override void BattleResultsUpdated( BattleResultData battleResultData )
    {
        if (   ( battleResultData.GetValueWithKey( BattleResultData.BATTLE_OUTCOME ) ) == "true") {
            CurrentProgress++;
        }
        else {
            CurrentProgress = 0; // someone failed to catch a ghost
        }
    }
}
