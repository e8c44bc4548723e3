using UnityEngine;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// Base state holding shared references cached at construction; the difficulty read then stays
/// fixed for this state.
/// </summary>
[System.Serializable]
public abstract class GhostState : IState
{
	//The ghost AI
	protected GhostAI ghostAI;
	//The animation manager of the ghost
	protected GhostAnimManager animManager;
	//Ghost specific data containing hit bacons and health, attacks, etc.
	protected GhostStats ghostStats;
	protected DifficultyStats difficultyStats;
	protected DifficultyStats.FreeMotionTravellingStats travellingStats;
	/**** FSM   ****/
	protected FSM ownerFSM;
	/**** Free Motion  ****/
	//This is used for free motion so that the ghost doesn't fly away
	private float initZ;

	
	public abstract void OnEnter();
	public abstract void OnExit();
	public abstract void Update();
	
	public GhostState(FSM owner, GhostAI gAI)
	{
		ownerFSM = owner;
		ghostAI = gAI;
		animManager = ghostAI.AnimManager;
		ghostStats = ghostAI.GhostStats;
		difficultyStats = DifficultyManager.Instance.CurrentDifficulty;
		travellingStats = difficultyStats.FreeMotionTravelling;
		
		// The starting depth is captured once, so later random targets stay around it.
		initZ = ghostAI.transform.localPosition.z;
		
		// Construction registers the state, so creating a state is enough to add it to the
		// machine.
		owner.AddState(this);
	}

    public virtual void FixedUpdate()
    {
    }
    public virtual void Destroy()
    {

    }
    
	protected Vector3 RandomizeGhostPosition()
	{
		Vector3 travelTarget = Vector3.zero;
		float angle = Random.Range( travellingStats.AngleRange.x, travellingStats.AngleRange.y) * travellingStats.MaxAngle;
		float radius = travellingStats.Radius;
		travelTarget.x = Mathf.Cos(angle) * travellingStats.CircleWidth * radius;
		
		//Don't want a -y so just grab the positive
		travelTarget.y = Mathf.Abs(Mathf.Sin(angle) * travellingStats.CircleHeight * radius);
		
		//Don't want our ghosts not doing railroad motion popping out in front of our gun site
		//Should not use transform any more, but in local now that we have another controller on x axis.
		travelTarget.z = Random.Range(-travellingStats.NearFarZTravelOffset.x + initZ,
									  initZ + travellingStats.NearFarZTravelOffset.y);
		return travelTarget;
	}
}
