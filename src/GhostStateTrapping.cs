/*
 * Runs the trapping phase as a state that drives its own inner FSM, forwarding Update and
 * FixedUpdate to it. Entering starts the inner machine in Moving, which sets up and, on its first
 * Update, moves to Succeeded unless a trap-cone-exit event has already sent it to Failed.
 * Succeeded pulls the ghost into the trap, growing its scale and turning it each frame, until a
 * trap collision moves it to Default. Default reactivates the ghost but keeps it invisible.
 * Leaving the outer state also forces the inner machine into Default.
 */
using UnityEngine;


[System.Serializable]
public class GhostStateTrapping : GhostState
{
    [SerializeField]
    private FSM fsm;
	
	public GhostStateTrapping(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
	{
		// The inner FSM is built once per outer state, so its states keep their fields between
		// trapping attempts.
		fsm = new GhostStateTrappingFSM( ghostAI);
	}
	
	public override void OnEnter()
	{	
		fsm.ChangeState(typeof(GhostStateTrappingMoving));
	}
	
	public override void Update()
	{
		fsm.Update();
	}
	
	public override void FixedUpdate()
	{
		fsm.FixedUpdate();
	}

	public override void OnExit()
	{
		fsm.ChangeState(typeof(GhostStateTrappingDefault));
	}
	
#region states
    private class GhostStateTrappingFSM : FSM
	{
		public GhostStateTrappingFSM(GhostAI ghostAI)
		{
			// The constructed objects are not kept here; ChangeState later picks these states by
			// type, and only these four types are built for this FSM.
			new GhostStateTrappingMoving(this, ghostAI);
			new GhostStateTrappingFailed(this, ghostAI);
			new GhostStateTrappingSucceeded(this, ghostAI);
			new GhostStateTrappingDefault(this, ghostAI);
		}
	}
	
	public class GhostStateTrappingDefault : GhostState
    {
        public GhostStateTrappingDefault(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
        {
        }

        public override void OnEnter()
        {    
            // The whole hierarchy is switched back on but made invisible.
            ghostAI.gameObject.SetActiveRecursively(true);
            ghostAI.SetVisible(false);
        }

        public override void OnExit()
        {        
        }

        public override void Update()
        {
        }
    }

    private class GhostStateTrappingFailed : GhostState
    {
        public GhostStateTrappingFailed(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
        {
        }

        public override void OnEnter()
        {
        }

        public override void OnExit()
        {
        }

        public override void Update()
        {
            // This fires on every frame spent in Failed, not just once.
            BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        }
    }
	
    private class GhostStateTrappingMoving : GhostState
    {
		private Transform ghostTransform;
		private float ghostAcceleration;
		
		private Quaternion rightRotation = new Quaternion();
		private Quaternion leftRotation = new Quaternion();
		
		private float leftAngle = -90;
		private float rightAngle = 90;
		
		private AudioManager audioManager;

		
        public GhostStateTrappingMoving(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
        {
            // empty
        }

        public override void OnEnter()
        {
            
        	audioManager = GameObject.FindGameObjectWithTag(
				GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>();        
        	BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
            
            BRATEVELEventManager.Instance.AddListener( TrapConeExited, BRATEVELEventDefines.TRAP_CONE_EXITED);
		
    		// A result of zero flips the sign of ghostAcceleration.
    		float randomValue = NGUITools.RandomRange(0, 1);
            
            if( randomValue == 0)
            {
                ghostAcceleration *= -1;
            }
        	
        	ghostTransform = ghostAI.transform;
            
            // GHOST_IN_TRAPING is queued, while GHOST_TRAP_MOTION_STARTED above is triggered
            // directly.
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.GHOST_IN_TRAPING);
            
            // Both target rotations keep the ghost's current x and z angles and set only the y
            // angle, to -90 or 90.
            leftRotation.eulerAngles = new Vector3(ghostTransform.localRotation.eulerAngles.x, leftAngle
                , ghostTransform.localRotation.eulerAngles.z);
                
            rightRotation.eulerAngles = new Vector3(ghostTransform.localRotation.eulerAngles.x, rightAngle
                , ghostTransform.localRotation.eulerAngles.z);
            
            PlayShriekSound();
        }
        
        public override void Update()
        {
            animManager.PlayTrapped();
            // Moving lasts a single Update. The trapped animation is started, and the machine then
            // goes straight to Succeeded.
            ownerFSM.ChangeState( typeof(GhostStateTrappingSucceeded));
        }
		
        public override void OnExit()
        {
            BRATEVELEventManager.Instance.DetachListener( TrapConeExited, BRATEVELEventDefines.TRAP_CONE_EXITED);      
        }

		private bool TrapConeExited( System.Object trapConeExited)
		{
		    // Failure sends TRAP_DONE with false; Succeeded sends it with true.
		    BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.TRAP_DONE, false);
		    ownerFSM.ChangeState(typeof(GhostStateTrappingFailed));
			return false;
		}
		
		private void GhostRotation(bool ghostDirection)
		{
			Quaternion targetRotation;
			
			if (ghostDirection)
			{
				targetRotation = leftRotation;
			}
			else
			{
				targetRotation = rightRotation;
			}
    	
    		// Lerping by Time.deltaTime covers that fraction of the remaining turn each frame,
    		// about 2% at 50 fps, so the turn eases out.
    		ghostTransform.localRotation = Quaternion.Lerp( 
				ghostTransform.localRotation ,targetRotation,
				Time.deltaTime);		
		}
        
        private void PlayShriekSound()
        {
            audioManager.PlayAudio(AudioManager.GHOST_SHRIEK+NGUITools.RandomRange(
                1, 
                4)+
                GhostManager.Instance.GhostGenderName);
        }
    }

    public class GhostStateTrappingSucceeded : GhostState
    {
        private GhostStats.TrappingPhaseStats trapStats;
        
        private Vector3 movementDirection, ghostPosition, trapPosition, ghostScale;
        private Quaternion ghostRotation;
        
        private PlayerStats playerStats;

        public GhostStateTrappingSucceeded(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
        {            
            // empty
        }
  
        public override void OnEnter()
        {
            // The success result is queued on entry, before the ghost has finished moving.
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.TRAP_DONE, true);     
        	BRATEVELEventManager.Instance.AddListener( TrapCollided, BRATEVELEventDefines.TRAP_COLLIDED);
            
    		trapStats = ghostAI.GhostStats.TrappingStats;
            // These are snapshots. Update changes the copies and writes them back, and the trap
            // position is not re-read after entry.
            trapPosition = ghostAI.TrapTransform.localPosition;
            
            ghostPosition = ghostAI.transform.localPosition;
            ghostScale = ghostAI.transform.localScale;
            ghostRotation = ghostAI.transform.localRotation;
            
            playerStats = PlayerStats.Instance;
        }

        public override void OnExit()
        {
            BRATEVELEventManager.Instance.DetachListener( TrapCollided, BRATEVELEventDefines.TRAP_COLLIDED);
        }
        
        public override void Update()
        {            
            animManager.PlayTrapped();
            
            // The direction is recomputed each frame, so the ghost turns back if it overshoots the
            // trap. At the trap point itself, Normalize gives a zero vector and movement stops.
            movementDirection = Vector3.Normalize(trapPosition - ghostPosition);
            
            // Example: velocity 2, suck factor 1.5 and a 0.02 s frame move the ghost 0.06 units.
            ghostPosition += movementDirection*trapStats.GhostVelocity*
                    Time.deltaTime*playerStats.GhostTrapSuckSpeedFactor;
            
            ghostAI.transform.localPosition = ghostPosition;
            
            // Scale and rotation grow linearly with no cap until the collision event leaves this
            // state.
            ghostScale += trapStats.ScalingFactor*Time.deltaTime;
            
            ghostAI.transform.localScale = ghostScale;
            
            ghostRotation.eulerAngles += trapStats.RotationFactor*Time.deltaTime;
            
            ghostAI.transform.localRotation = ghostRotation;
        }
        
        private bool TrapCollided( System.Object trapCollided)
        {
            ownerFSM.ChangeState(typeof(GhostStateTrappingDefault));
            return false;
        }
    }
	#endregion
}
