/// <summary>
/// When a battle result reports at least MaxProgress photos taken, progress jumps straight to
/// MaxProgress; smaller counts leave it unchanged.
/// </summary>
public class TakeNPhotosMission : BaseBattleResultBasedMission {

    public TakeNPhotosMission() {}

    protected override void BattleResultsUpdated(BattleResultData battleResultData) {
        int numTaken = int.Parse(battleResultData.GetValueWithKey(BattleResultData.PHOTOS_TAKEN).ToString() );
        if ( numTaken >= MaxProgress  ) {
            CurrentProgress = MaxProgress;
        }
    }
}
