using UnityEngine;

public class GhostStateIdle : GhostState
{
    public GhostStateIdle(FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
    {

    }

    public override void OnEnter()
    {
       
    }

    /// <summary>
    /// Replays the stationary animation on every update call, since entering and exiting this state
    /// set nothing up.
    /// </summary>
    public override void Update()
    {
        animManager.PlayStationary();
    }

    public override void OnExit()
    {
    }
}
