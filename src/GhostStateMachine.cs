/*
 * Builds the ghost's top-level state machine by creating each state with this machine as owner;
 * the portalling state is added only when the ghost's portal configuration enables it.
 */
using System;
using Object = UnityEngine.Object;


public class GhostStateMachine : FSM
{
	public GhostStateMachine (GhostAI ghostAI) : base()
	{
		new GhostStateIntro(this, ghostAI);
		new GhostStateInitialMotion(this, ghostAI);
		new GhostStateFreeMotion(this, ghostAI);
		new GhostStateIdle(this, ghostAI);
		new GhostStatePreTrapping(this, ghostAI);
		new GhostStateTrapping(this, ghostAI);
		if(ghostAI.GhostStats.PortallingConfig.HasPortalBehavior)
		{
			new GhostStatePortalling(this, ghostAI);
		}
		
	}
}
