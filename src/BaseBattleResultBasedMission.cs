/*
 * Base for missions that are driven by battle results. Setup subscribes to the battle-results
 * event and Cleanup detaches it, so the two calls must be paired. Each event is filtered, passed
 * to the subclass's typed handler, and then completion is checked.
 */
using UnityEngine;

public abstract class BaseBattleResultBasedMission : Mission
{
    public override void Setup()
    {
        BRATEVELEventManager.Instance.AddListener(BattleResultsUpdated, BRATEVELEventDefines.BATTLE_RESULTS_UPDATED);
    }

    public override void Cleanup()
    {
        BRATEVELEventManager.Instance.DetachListener(BattleResultsUpdated, BRATEVELEventDefines.BATTLE_RESULTS_UPDATED);
    }

    protected abstract void BattleResultsUpdated( BattleResultData battleResultData );

    /// <summary>
    /// Returns false on every path. Skips tutorial mode and any payload that is null or is not
    /// BattleResultData.
    /// </summary>
    private bool BattleResultsUpdated(object battleResultObj)
    {
        if ( PlayerStats.Instance.TutorialMode ||
             null == battleResultObj ||
             !( battleResultObj is BattleResultData ) ) {
            Debug.Log(" Tutorial mode or bad data recieved in BattleResultsUpdated ");
            return false;
        }
        BattleResultsUpdated( battleResultObj as BattleResultData );
        // Runs after the subclass has updated progress, so the completion check sees this battle's
        // effect.
        VerifyComplete();
        return false;
    }
}
