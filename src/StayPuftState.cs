/*
 * Common base for Stay Puft battle states. The constructor caches the AI, its animation manager,
 * the ghost stats and the current difficulty. It also registers the state with the owning FSM
 * through AddState, so constructing a state is enough to add it.
 */
using UnityEngine;

[System.Serializable]
public abstract class StayPuftState : IState
{    
    protected StayPuftBattleAI ghostAI;
    protected StayPuftAnimManager animManager;
    protected GhostStats ghostStats;
    protected DifficultyStats difficultyStats;
    protected FSM ownerFSM;

    #region Initialization and Destruction
    public StayPuftState(FSM owner, StayPuftBattleAI gAI)
    {
        ownerFSM = owner;
        ghostAI = gAI;
        animManager = ghostAI.AnimManager;
        ghostStats = ghostAI.GhostStats;
        difficultyStats = DifficultyManager.Instance.CurrentDifficulty;
        owner.AddState(this);
    }
    #endregion

    #region IState methods
    public abstract void OnEnter();
    public abstract void OnExit();
    public abstract void Update();
    public virtual void FixedUpdate() { }     
    #endregion

    public virtual void Destroy() { }

    protected static void DebugLog(string log)
    {
        Debug.Log(log);
    }
}
