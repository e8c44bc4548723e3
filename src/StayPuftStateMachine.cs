public class StayPuftStateMachine : FSM
{
    /// <summary>
    /// Constructing each state registers it with this machine; no state is active until ChangeState
    /// is called.
    /// </summary>
    public StayPuftStateMachine(StayPuftBattleAI ghostAI)
    {
        // Keep ctor for IStates here with correct initialization (null for active states at start)
        // The notion of this ctor is to just initialize the IStates.
        new StayPuftStateIntro(this, ghostAI);
        new StayPuftStateInitialMotion(this, ghostAI);

        new StayPuftStateMain(this, ghostAI);

        new StayPuftStateDefeated(this, ghostAI);
    }
}
