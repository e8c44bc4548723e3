/*
 * Starts the tutorial ghost's state machine in free motion, routes the trap transition to the
 * tutorial trapping state, and destroys the ghost instead of running a post-battle phase.
 */
using UnityEngine;

public class TutorialGhostAI : GhostAI
{
	protected override void InitFSM()
	{
		ghostFSM = new TutorialGhostStateMachine(this);
		ghostFSM.ChangeState(typeof(TutorialGhostStateFreeMotion));
	}
	
	protected override bool TransitionToTrap(object transitionToTrap)
	{
		ghostFSM.ChangeState(typeof(TutorialGhostStateTrapping));
		return false;
	}

	protected override bool TransitionToPostBattle(object obj)
	{
		Destroy(gameObject); //Only called after the trapping minigame.
		return false;
	}
}
