/*
 * Counts won battles, optionally limited to one ghost type. Each qualifying win goes to the
 * virtual GhostBusted, which subclasses override to add further conditions before counting.
 */
using UnityEngine;

public class BustNGhostsMission : BaseBattleResultBasedMission
{
    [SerializeField]
    private GhostNameEnum ghostType = GhostNameEnum.NoName;

    protected virtual void GhostBusted( BattleResultData battleResultData )
    {
        CurrentProgress++;
    }

    protected override void BattleResultsUpdated( BattleResultData battleResultData )
    {
        if (   ( battleResultData.GetValueWithKey( BattleResultData.BATTLE_OUTCOME ) ) == "true") {
            if ( ghostType == GhostNameEnum.NoName ) {
                GhostBusted( battleResultData );
            }
            else if ( ( battleResultData.GetValueWithKey( BattleResultData.GHOST_NAME ) ).ToString() == ghostType.ToString() ) {
                GhostBusted( battleResultData );
            }
        }
    }
}
