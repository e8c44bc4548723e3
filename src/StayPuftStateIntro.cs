/// <summary>
/// Intro phase lasting a single Update: the ghost turns to face the camera, then the FSM switches
/// to initial motion.
/// </summary>
public class StayPuftStateIntro : StayPuftState {

	public StayPuftStateIntro( FSM owner, StayPuftBattleAI ghostAI ) : base( owner, ghostAI ) {
	}

	public override void OnEnter() {
	}

	public override void OnExit() {
		// Leaving this state announces that the intro phase has ended.
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
	}

	public override void Update() {
		ghostAI.LookAtCamera();
		ownerFSM.ChangeState( typeof(StayPuftStateInitialMotion) );
	}
}
