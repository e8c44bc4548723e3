/*
 * Tutorial trapping state: on enter it announces the trap motion and queues the in-trapping event,
 * then on update plays the trapped animation and hands over to the shared succeeded state.
 */
using UnityEngine;

public class TutorialGhostStateTrapping : GhostState 
{
	private Transform ghostTransform;
	private Quaternion rightRotation = new Quaternion ();
	private Quaternion leftRotation = new Quaternion ();
	private float leftAngle = -90f;
	private float rightAngle  = 90f;

	public TutorialGhostStateTrapping(FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
	{
	}
	
	public override void OnEnter()
	{								
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
		ghostTransform = ghostAI.transform;
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.GHOST_IN_TRAPING);
		// Keeps the current local X and Z Euler angles and sets Y to -90 here and to 90 on the
		// next line.
		leftRotation.eulerAngles = new Vector3(ghostTransform.localRotation.eulerAngles.x, leftAngle,ghostTransform.localRotation.eulerAngles.z); 
		rightRotation.eulerAngles= new Vector3(ghostTransform.localRotation.eulerAngles.x, rightAngle,ghostTransform.localRotation.eulerAngles.z);

	}
	
	public override void Update()
	{
		animManager.PlayTrapped();

		// While this is the current state, the first Update logs the analytics step and switches
		// straight to the succeeded state.
		if(ownerFSM.CurrentState == this)
		{
			AnalyticsManager.Instance.TutorialEvent(4, "CompleteCatchGhost");
			ownerFSM.ChangeState(typeof(GhostStateTrapping.GhostStateTrappingSucceeded));
		}
	}
	
	public override void OnExit()
	{
	}
}
