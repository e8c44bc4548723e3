/*
 * Base for the main-state substates: it caches the AI's lock-on manager when built, and each
 * substate must define how it sets the body-part damage factor.
 */
using UnityEngine;

public abstract class StayPuftMainSubstateBase : StayPuftState
{
    #region Private Members

    private LockOnManager lockOnManager;

    #endregion

    #region Properties

    public LockOnManager LockOnManagerRef { get { return lockOnManager; } }

    #endregion

    #region Initialization and Destruction
    public StayPuftMainSubstateBase(FSM owner, StayPuftBattleAI gAI)
        : base(owner, gAI)
    {
        lockOnManager = gAI.LockOnManagerRef;
    }
    #endregion

    protected abstract void SetDamageFactor();
}
