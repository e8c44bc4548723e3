/// <summary>
/// Counts battles that were won and flagged as go-to-location battles; both result values are
/// compared with the text "true".
/// </summary>
public class CompleteNGoToLocationMission : BaseBattleResultBasedMission
{
	protected override void BattleResultsUpdated( BattleResultData battleResultData )
	{
		if ( battleResultData.GetValueWithKey( BattleResultData.BATTLE_OUTCOME ) == "true" &&
			"true" == (battleResultData.GetValueWithKey( BattleResultData.IS_GO_TO_LOCATION )).ToString() )
		{
			CurrentProgress++;
		}
	}
}
