using UnityEngine;

public class TutorialGhostStateMachine : GhostStateMachine 
{
	public TutorialGhostStateMachine(GhostAI ghostAI) : base(ghostAI)
	{
		//all childstates of shared parent state FSM are notified of OnEnter
		//States will change as necessary from these methods, when transitioning from one to another
		
		new TutorialGhostStateFreeMotion(this, ghostAI);
		
		//Motion to trap needs to be more complex for this tutorial, and will be a different substate
		new TutorialGhostStateTrapping(this, ghostAI);

		// TutorialGhostAI switches to the free motion and tutorial trapping types, and the
		// trapping state switches to GhostStateTrappingSucceeded, so all of these are created
		// here.
		new GhostStateTrapping.GhostStateTrappingSucceeded(this, ghostAI);

		new GhostStateTrapping.GhostStateTrappingDefault(this, ghostAI);
	}
}
