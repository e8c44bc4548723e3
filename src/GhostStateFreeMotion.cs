/*
 * Drives a ghost's free-roaming behaviour with a nested state machine that runs inside this one
 * outer state. Entering the outer state starts the inner machine in Floating. Floating drifts the
 * ghost around a saved anchor and, on timers, hands off to Travelling or to one of the attack
 * states enabled in the ghost's attack configuration. Every attack and travel state ends by
 * changing back to Floating, so Floating is the hub each cycle returns to. Leaving the outer state
 * parks the inner machine in an empty Default state, and the outer Update, FixedUpdate and Destroy
 * calls are forwarded to the inner machine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class GhostStateFreeMotion : GhostState
{
	/// <summary>
	/// The inner machine is built once per outer state and reused across every entry.
	/// </summary>
	[SerializeField] private GhostStateFreeMotionFSM fsm;


	public GhostStateFreeMotion (FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
	{
		fsm = new GhostStateFreeMotionFSM(ghostAI);
	}

	public override void OnEnter ()
	{
		// Each entry restarts from Floating, whose OnEnter saves the anchor position that both the
		// drifting and the charge respawn use.
		fsm.ChangeState(typeof(GhostStateFreeMotionFloating));
	}

	public override void OnExit ()
	{
		// Switching to Default, whose methods are empty, takes the inner machine out of whichever
		// free-motion state was active while the outer state is inactive.
		fsm.ChangeState(typeof(GhostStateFreeMotionDefault));
	}

	public override void Update ()
	{	
		fsm.Update();
	}

	public override void FixedUpdate ()
	{
		fsm.FixedUpdate();
	}

	public override void Destroy ()
	{
		fsm.Destroy();
	}


	/// <summary>
	/// Charges in a straight line toward a tagged camera-offset point, accelerating on every
	/// physics step. On getting close it hides the ghost, puts it back at its saved anchor and
	/// damages the player, then returns to Floating after a delay.
	/// </summary>
	private class GhostStateFreeMotionAttackCharge: GhostState
	{
		private Vector3 destinationPosition;
		private Vector3 direction;
		private float velocity;
		private AudioManager audioManager;
		private DifficultyStats.FreeMotionAttackingStats stats;
		/// <summary>
		/// Guards FixedUpdate. RespawnGhost sets this false before its first yield, so the respawn
		/// coroutine starts once per arrival rather than on every physics step while the ghost sits
		/// inside the minimum distance.
		/// </summary>
		private bool isVisible = true;
		public GhostStateFreeMotionAttackCharge(FSM owner, GhostAI ghostAI) : base (owner, ghostAI)
		{
			audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager>();
			stats = DifficultyManager.Instance.CurrentDifficulty.FreeMotionAttacking;
		}
		public override void OnEnter ()
		{
			ghostAI.SetGhostAttacking(true);
			// The target and direction are fixed at entry, so later camera movement does not steer
			// the charge.
			destinationPosition = GameObject.FindGameObjectWithTag(GOTagDefines.CHARGE_CAMERA_OFFSET).transform.position;
			direction = Vector3.Normalize(destinationPosition - ghostAI.transform.position);
			
			animManager.PlayAttackCharge();
			// The clip name is built from the laugh prefix, a random number and the ghost's gender
			// name.
			audioManager.PlayAudio(AudioManager.GHOST_LAUGH + NGUITools.RandomRange(1, 4) + GhostManager.Instance.GhostGenderName);
		}

		public override void OnExit ()
		{
			ghostAI.SetGhostAttacking(false);
		}

		public override void Update ()
		{
			ghostAI.LookAtCamera();
		}

		public override void FixedUpdate ()
		{
			// Movement halts while the ghost is hidden or in stasis. Velocity is kept, so the
			// charge resumes at the same speed when stasis ends.
			if(isVisible == true  && !ghostAI.IsInStasisMode)
			{
				float edgeDistance = Vector3.Distance(destinationPosition,  ghostAI.transform.position);
			
				if(edgeDistance > stats.MinChargeDistanceFromCamera)
				{ 
					// Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed grows by
					// a constant amount per physics step. For example, with acceleration 10 and a
					// 0.02 s step, speed rises by 0.2 per step and reaches 10 units per second
					// after 50 steps.
					velocity += (stats.AttackChargeAcceleration  * Time.deltaTime);
					ghostAI.transform.position += (direction) * Time.deltaTime * velocity;
				}
				else
				{
					// Resets speed so the next charge starts from rest.
					velocity = 0;
					ghostAI.StartCoroutine(RespawnGhost());
				}
			}
		}

		private void SetVisible(bool isVisible)
		{
			ghostAI.SetVisible(isVisible);
			this.isVisible = isVisible;
		}

		/// <summary>
		/// This coroutine runs on ghostAI and has no current-state check, so once started it always
		/// ends by changing the inner machine to Floating.
		/// </summary>
		private IEnumerator RespawnGhost()
		{
			ghostAI.ShowAttackSprite();
			SetVisible(false);	

			//Reset position
			ghostAI.transform.localPosition = ghostAI.LastSavedLocalPosition();			
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.DAMAGE_PLAYER, this.difficultyStats.FreeMotionAttacking.AttackDamageCharge);
			// The ghost stays hidden at its anchor for AttackChargeRespawnTimer seconds before it
			// is shown again.
			yield return new WaitForSeconds(stats.AttackChargeRespawnTimer);
			SetVisible(true);
			ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating)); 
		}

	}
	
	
	/**
	* Attack by going close to the player. Start att point, waits for some seconds, attack, starts travel back to point.
	*/
	private class GhostStateFreeMotionAttackMelee : GhostState
	{
		private Vector3 initPosition;
		/// <summary>
		/// Seconds spent on the current leg. It feeds the interpolation factor and is zeroed on
		/// each arrival.
		/// </summary>
		private float timeToTarget;
		/// <summary>
		/// Update moves the ghost only in the two travel phases. During MeleeAttacking, the
		/// PerformAttack coroutine controls timing and sets the return phase when it finishes.
		/// </summary>
		private MeleeStateEnum meleeState;
		private Vector3 targetPos;
		private float targetSpeed;
		private GhostStats.AttacksConfiguration attackConfig;
		/// <summary>
		/// Arrival radius in world units, shared by both legs.
		/// </summary>
		private float minDistance = 1.0f;
		private ARCameraNoiseController cameraNoiseController;

		private enum MeleeStateEnum
		{
			GoToMeleePos, 
			MeleeAttacking, 
			GoToInitPos
		}
		
		public GhostStateFreeMotionAttackMelee (FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
		{
			attackConfig = ghostStats.AttacksConfig;
			cameraNoiseController = GameObject.FindGameObjectWithTag(GOTagDefines.AR_CAMERA).GetComponentInChildren<ARCameraNoiseController>();
		}

		public override void OnEnter ()
		{
			// The world position at entry is where the ghost flies back to after attacking.
			initPosition = ghostAI.transform.position;
			meleeState = MeleeStateEnum.GoToMeleePos;
			ghostAI.SetGhostAttacking(true);
		}

		public override void OnExit ()
		{
			ghostAI.SetGhostAttacking(false);
			cameraNoiseController.EnableNoise(false);
		}

		public override void Update ()
		{			
			ghostAI.LookAtCamera();
			
			// In stasis the ghost holds its place and timeToTarget stops growing.
			if(meleeState != MeleeStateEnum.MeleeAttacking && !ghostAI.IsInStasisMode)
			{
				animManager.PlayIdle();
				// The factor passed to Hermite is targetSpeed * timeToTarget, and it blends from
				// the current position every frame, so the ghost eases in and closes faster as
				// time passes. For example, speed 0.5 after 1 s gives a factor of 0.5.
				timeToTarget += Time.deltaTime;
				
				if(meleeState == MeleeStateEnum.GoToMeleePos)
				{ 
					// Recomputed each frame from the camera's transform, so the melee point
					// follows the player's camera during the approach.
					targetPos = Camera.main.transform.TransformPoint(attackConfig.MeleeAttackLocalPosition);
					targetSpeed = attackConfig.MeleeGoToTargetSpeed;
				}
				else if(meleeState == MeleeStateEnum.GoToInitPos)
				{
					targetPos = initPosition;
					targetSpeed = attackConfig.MeleeGoToInitialPositionSpeed;
				}
				
				//Move to attack position
				ghostAI.transform.position =  MathFx.Hermite(ghostAI.transform.position,  targetPos, targetSpeed * timeToTarget);
			
				//Attack!
				if (Vector3.Distance (ghostAI.transform.position,  targetPos) < minDistance) 
				{
					// Both legs restart their factor from zero, so the return leg begins as slowly
					// as the approach did.
					timeToTarget = 0;
					
					if(meleeState == MeleeStateEnum.GoToMeleePos)
					{
						meleeState = MeleeStateEnum.MeleeAttacking;
						// From here on Update no longer moves the ghost until PerformAttack sets
						// GoToInitPos.
						ghostAI.StartCoroutine(PerformAttack());
					}
					else
					{
						//Transition to next state
						ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating));					
					}
				}
			}
		}
		
		private IEnumerator PerformAttack ()
		{
			// Holds off the first swing for as long as stasis lasts, waiting one frame at a time.
			while(ghostAI.IsInStasisMode == true)
			{
				animManager.PlayIdle();
				yield return 0;
			}
			
			// The number of swings is drawn between the difficulty's minimum and maximum.
			int attackCount = NGUITools.RandomRange(difficultyStats.FreeMotionAttacking.MinNumOfMeleeAttacks, difficultyStats.FreeMotionAttacking.MaxNumOfMeleeAttacks);
			
			while(attackCount > 0)
			{
				float animDuration = animManager.PlayMeleeAttack();
				// Each swing is split at its midpoint. Damage, the red edge and camera noise
				// happen halfway through the animation, and the noise stops at the end.
				yield return new WaitForSeconds(animDuration / 2.0f);
				
				// Stops swinging if the inner machine left this state during the wait.
				if(ownerFSM.CurrentState != this)
				{
					break;
				}
				
				if(ghostAI.IsInStasisMode == true)
				{
					ghostAI.AnimManager.ChangeAnimationsSpeed(false);
				}
				
				cameraNoiseController.EnableNoise(true);
				ghostAI.ShowRedEdgeSprite();
				BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.DAMAGE_PLAYER, this.difficultyStats.FreeMotionAttacking.AttackDamageMelee);
				yield return new WaitForSeconds(animDuration / 2.0f);
				cameraNoiseController.EnableNoise(false);
				attackCount--;

				if(ownerFSM.CurrentState != this)
				{
					break;
				}
			}
			
			while(ghostAI.IsInStasisMode == true)
			{
				animManager.PlayIdle();
				yield return 0;
			}
			
			//Next state: back to the initial position
			meleeState = MeleeStateEnum.GoToInitPos;
		}
	}
	
	
	/// <summary>
	/// Plays the projectile animation, throws through ghostAI, and returns to Floating after the
	/// delay that the throw reports.
	/// </summary>
	private class GhostStateFreeMotionAttackProjectile: GhostState
	{
		public GhostStateFreeMotionAttackProjectile(FSM owner, GhostAI ghostAI) : base (owner, ghostAI)
		{	
		}

		public override void OnEnter ()
		{
			animManager.PlayProjectileAttack();
        	// ThrowProjectile runs immediately as the argument, and its returned float is the wait
        	// in seconds before the change back to Floating.
        	ghostAI.StartCoroutine(TransitionToNextState(ghostAI.ThrowProjectile()));
		}

		public override void OnExit ()
		{
		}

		public override void Update ()
		{
			// Once the projectile animation ends, the ghost idles for whatever remains of the
			// delay.
			if(!animManager.IsPlayingAnimation)
			{
				animManager.PlayIdle();
			}
		}

		private IEnumerator TransitionToNextState(float timeDelay)
		{
	    	
	    	yield return new WaitForSeconds(timeDelay);
	      	ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating));
	      			
		}
		
	}

	


	/// <summary>
	/// Performs one ranged attack per entry. The animation plays, the red edge shows at its
	/// midpoint, damage is queued at its end, and then Floating resumes.
	/// </summary>
	private class GhostStateFreeMotionAttackRanged: GhostState
	{
		private AudioManager audioManager;
		public GhostStateFreeMotionAttackRanged(FSM owner, GhostAI ghostAI) : base (owner, ghostAI)
		{
			audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager>();
		}
		public override void OnEnter ()
		{
			ghostAI.SetGhostAttacking(true);
			ghostAI.StartCoroutine(AttackPlayer ());
			audioManager.PlayAudio(AudioManager.GHOST_LAUGH_4 + GhostManager.Instance.GhostGenderName);
		}

		public override void OnExit ()
		{
			ghostAI.SetGhostAttacking(false);
		}

		public override void Update ()
		{		
			ghostAI.LookAtCamera();
		}

		private IEnumerator AttackPlayer ()
		{
		
			float animDuration = animManager.PlayRangedAttack();
			yield return new WaitForSeconds(animDuration/2.0f);
			// A transition that left this state during the wait ends the attack, with no damage.
			if(ownerFSM.CurrentState != this)
			{
				yield break;
			}
		
			ghostAI.ShowRedEdgeSprite();
			yield return new WaitForSeconds(animDuration/2.0f);
			if(ownerFSM.CurrentState != this)
			{
				yield break;
			}
		
			// Damage is queued only after the full animation and both state checks, so an
			// interrupted attack deals none.
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.DAMAGE_PLAYER, this.difficultyStats.FreeMotionAttacking.AttackDamageRanged);
			ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating));
		}
	}


	//GHOST STATES FOR FREE MOTION*************************************************************************************//
	/// <summary>
	/// When a free motion is in this state, means it's doing nothing
	/// </summary>
	private class GhostStateFreeMotionDefault: GhostState
	{
		public GhostStateFreeMotionDefault(FSM owner, GhostAI ghostAI) : base (owner, ghostAI)
		{
		}
		
		public override void OnEnter ()
		{
		}

		public override void OnExit ()
		{
		}

		public override void Update ()
		{
		}
	}




	/// <summary>
	/// Creates one instance of each free-motion state with this machine as owner. The instances are
	/// not stored here; the ChangeState calls throughout this file select them by type.
	/// </summary>
	private class GhostStateFreeMotionFSM:FSM
	{
		public GhostStateFreeMotionFSM(GhostAI ghostAI) : base()
		{
			new GhostStateFreeMotionFloating(this, ghostAI);
			new GhostStateFreeMotionTravelling(this, ghostAI);
			new GhostStateFreeMotionAttackRanged(this, ghostAI);
			new GhostStateFreeMotionAttackCharge(this, ghostAI);
			new GhostStateFreeMotionAttackProjectile(this, ghostAI);
			new GhostStateFreeMotionAttackMelee(this, ghostAI);
			new GhostStateFreeMotionReturnToPosition(this, ghostAI);
			new GhostStateFreeMotionDefault(this, ghostAI);
		}
	}
    /// <summary>
    /// Drifts the ghost around the anchor saved on entry, with one axis at a time possibly frozen.
    /// Each frame it checks the travel timer, then the attack timer, then the portal timer, and the
    /// first one that fires changes state.
    /// </summary>
    private class GhostStateFreeMotionFloating : GhostState
    {
        /// <summary>
        /// Velocity lives across entries and is zeroed whenever Floating hands off to travel or
        /// attack, so the next entry starts from rest.
        /// </summary>
        Vector3 Velocity = Vector3.zero;
        private Vector3 ghostNewPosition;
        private float attackPlayerTimer = 0;
        private float travelToNewLocationTimer = 0;
	    private float portalTimer = 0;
        private DifficultyStats.FreeMotionFloatingStats stateStats;
        /// <summary>
        /// Per-axis mask: 1 lets an axis accelerate, while 0 leaves ChangeVelocity only
        /// decelerating it.
        /// </summary>
        Vector3 disableMotionDirection = Vector3.one;
        bool disableDirection = true;
        /// <summary>
        /// Each entry increments this counter, so a coroutine started by an earlier entry sees a
        /// different number and stops.
        /// </summary>
        int disableDirectionRun = 0;
        private bool isReceivingDamage = false;
        private GhostStats.AttacksConfiguration attacksConfig;
        private GhostStats.PortalingConfiguration portalConfig;

        /// <summary>
        /// Holds the attack state types enabled in the ghost's configuration; DetermineAttack draws
        /// from this list.
        /// </summary>
        private List<Type> attackStatesList = new List<Type>();

        public GhostStateFreeMotionFloating(FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
        {
            stateStats = DifficultyManager.Instance.CurrentDifficulty.FreeMotionFloating;
            attacksConfig = ghostStats.AttacksConfig;
	        portalConfig = ghostStats.PortallingConfig;
            ConfigureAttackStatesList();
        }

        public override void OnEnter()
        {
			// The anchor saved here bounds the drift and is also where the charge attack puts the
			// ghost back.
			ghostAI.SaveLocalPosition();
            disableDirection = true;
            ghostAI.StartCoroutine(DisableDirection(++disableDirectionRun));
            // These listeners switch the animation between idle and hit, and they are attached
            // only while floating.
            BRATEVELEventManager.Instance.AddListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
            BRATEVELEventManager.Instance.AddListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
        }

        public override void OnExit()
        {
            // Ends the DisableDirection coroutine loop; the next entry starts a new one.
            disableDirection = false;
            isReceivingDamage = false;
            BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
            BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
        }

        public override void Update()
        { 
	       if(!ghostAI.IsInStasisMode)
	        {
				DoMotion();
	        }
	        else
	        { 
        		// In stasis only the facing updates; velocity and all timers pause.
        		ghostAI.LookAtCamera();
	        }
        }

        /// <summary>
        /// Called once from the constructor. With no attack enabled an error is logged, and the
        /// Count check in DetermineAttack then keeps the ghost from ever attacking.
        /// </summary>
        public void ConfigureAttackStatesList()
        {
            if (attacksConfig.ChargeAttack)
            {
                attackStatesList.Add(typeof(GhostStateFreeMotionAttackCharge));
            }
            if (attacksConfig.RangedAttack)
            {
                attackStatesList.Add(typeof(GhostStateFreeMotionAttackRanged));
            }
            if (attacksConfig.ProjectileAttack)
            {
                attackStatesList.Add(typeof(GhostStateFreeMotionAttackProjectile));
            }
            if (attacksConfig.MeleeAttack)
            {
                attackStatesList.Add(typeof(GhostStateFreeMotionAttackMelee));
            }
            if (attackStatesList.Count == 0)
            {
                Debug.LogError(" The ghost has no attacked configured, you might want to Configure at least one ");
            }
        }

        IEnumerator DisableDirection(int run)
        {
            // A loop still waiting from an earlier entry ends at its next pass.
            while (disableDirection && run == disableDirectionRun)
            {
                // An axis choice of 1, 2 or 3 zeroes the x, y or z velocity and mask for one
                // period, while 0 leaves all three axes free.
                int zeroedAxis = NGUITools.RandomRange(0, 3);
                disableMotionDirection = Vector3.one;
                if (zeroedAxis == 1)
                {
                    // Zeroing the velocity together with the mask stops that axis at once.
                    // ChangeVelocity's deceleration branch then keeps it at rest until the next
                    // period resets the mask.
                    disableMotionDirection.x = Velocity.x = 0;
                }
                else if (zeroedAxis == 2)
                {
                    disableMotionDirection.y = Velocity.y = 0;
                }
                else if (zeroedAxis == 3)
                {
                    disableMotionDirection.z = Velocity.z = 0;
                }
                yield return new WaitForSeconds(stateStats.DisableDirectionTimer);
            }
        }


        private void DoMotion()
        {
           // Motion is in local space relative to the anchor. Each axis's velocity is updated
           // first, and then the position integrates it over the frame.
           Vector3 currentPos = ghostAI.transform.localPosition;
           Vector3 initPos = ghostAI.LastSavedLocalPosition();
           ChangeVelocity(currentPos.x, initPos.x, stateStats.MaxPos.x, stateStats.MaxSpeed.x, stateStats.Acceleration.x, stateStats.Deceleration.x, disableMotionDirection.x, ref Velocity.x);
           ChangeVelocity(currentPos.y, initPos.y, stateStats.MaxPos.y, stateStats.MaxSpeed.y, stateStats.Acceleration.y, stateStats.Deceleration.y, disableMotionDirection.y, ref Velocity.y);
            ChangeVelocity(currentPos.z, initPos.z, stateStats.MaxPos.z, stateStats.MaxSpeed.z, stateStats.Acceleration.z, stateStats.Deceleration.z, disableMotionDirection.z, ref Velocity.z);
           Vector3 ghostPos = ghostAI.transform.localPosition;
           ghostPos += (((Velocity) * Time.deltaTime));
           ghostAI.transform.localPosition = ghostPos;

           ghostAI.LookAtCamera();

		   // Travel is tested before attack, so when travel fires the attack timer does not
		   // advance that frame. Portalling is considered only when neither changes state.
		   if (!DetermineTravel())
		   {
			   if (!DetermineAttack())
			   {
				   PlayAnimation();
	       	   	   DeterminePortalling();
	           }
			   else
			   {
				   Velocity = Vector3.zero;
			   }
		   } 
		   else
		   { 
				Velocity = Vector3.zero;
		   }
        }

        /// <summary>
        /// Updates one axis in place, and the first branch wins. While the position is above
        /// initPosition - maxPosition and velocity is above -maxSpeed, velocity drops by
        /// acceleration * dt; only when that test fails can the second branch push it up. For
        /// example, anchor 0, maxPosition 2 and position 0.5 at velocity 0 take the first branch. A
        /// masked axis decays by deceleration * dt and snaps to 0 within one step: deceleration 3,
        /// dt 0.02 and velocity 0.05 give 0.
        /// </summary>
        private void ChangeVelocity(float ghostPosition, float initPosition, float maxPosition, float maxSpeed, float acceleration, float deceleration, float disableMotion ,ref float velocity)
        {
           
            if (disableMotion != 0 && ghostPosition > (initPosition - maxPosition) && velocity > -maxSpeed)
            {
                velocity -= acceleration * Time.deltaTime;
            }
            else if (disableMotion != 0 && ghostPosition < (initPosition + maxPosition) && velocity < maxSpeed)
            {
                velocity += acceleration * Time.deltaTime;
            }
            else
            {
                if (velocity > deceleration * Time.deltaTime)
                {
                    velocity -= deceleration * Time.deltaTime;
                }
                else if (velocity < -deceleration * Time.deltaTime)
                {
                    velocity += deceleration * Time.deltaTime;
                }
                else
                {
                    velocity = 0;
                }
            }
        }

        private void PlayAnimation()
        {
            if (!isReceivingDamage)
            {
                animManager.PlayIdle();
            }
            else
            {
                animManager.PlayHit();
            }
        }

        private bool DetermineTravel()
	    { 
			// Counts every non-stasis frame, and at TravelToLocationInSeconds it resets and
			// switches to Travelling.
			travelToNewLocationTimer += Time.deltaTime;
			
			if(travelToNewLocationTimer >= stateStats.TravelToLocationInSeconds)
			{ 
				travelToNewLocationTimer = 0;
			
				ownerFSM.ChangeState(typeof(GhostStateFreeMotionTravelling));	
				return true;
			}
			return false;
	    }

        private bool DetermineAttack()
        {
	        
            attackPlayerTimer += Time.deltaTime;
            
            if(attackPlayerTimer >= this.difficultyStats.FreeMotionAttacking.AttackFrequencyInSeconds)
	        {				
		        // rand starts at 1, so an AttackChance of 0 or below never attacks. At 100 or
		        // above rand equals the chance, so the test always passes. Between those values, a
		        // roll from 1 to 100 must not exceed the chance: with chance 30, a roll of 45
		        // means no attack.
		        int rand = 1;

		        if(difficultyStats.FreeMotionAttacking.AttackChance > 0 && this.difficultyStats.FreeMotionAttacking.AttackChance < 100 )
		        {  
					rand = NGUITools.RandomRange(1, 100);
		        }
		        else if(this.difficultyStats.FreeMotionAttacking.AttackChance >= 100)
		        {
			        rand = (int)this.difficultyStats.FreeMotionAttacking.AttackChance;
				}
	        
				// The timer is reset whether or not the roll succeeds, so a failed roll waits a
				// full period before the next try.
				attackPlayerTimer = 0;
	        
		        if (rand <=  this.difficultyStats.FreeMotionAttacking.AttackChance && attackStatesList.Count > 0)
		        {
			        // Picks an index into attackStatesList; the Count check above keeps the list
			        // non-empty here.
			        int attackIndex = NGUITools.RandomRange(0, attackStatesList.Count - 1);
					ownerFSM.ChangeState(attackStatesList[attackIndex]);	
			        return true;
		        }
	        }
	        return false;
        }

	    private bool DeterminePortalling()
	    {
	        // The portal timer advances only while portal behaviour is on and the ghost is on
	        // screen. Time off screen is not counted, but accumulated time is kept.
	        if(portalConfig.HasPortalBehavior && ghostAI.IsGhostVisibleOnScreen())
	        {
		        portalTimer += Time.deltaTime; 
				
				if(portalTimer >= stateStats.PortalTransitionTime)
				{
					portalTimer = 0;
					ghostAI.TransitionToPortalling();
					return true;
				}
	        } 
			return false;
	    }
		//CONTROLLERS
	    public bool BeamGhostTriggerEnter(object obj)
        {
            // Switches the floating animation to the hit animation until the exit event arrives.
            isReceivingDamage = true;
            return false;
        }

        public bool BeamGhostTriggerExit(object obj)
        {
            isReceivingDamage = false;
            return false;
        }


    }




    /// <summary>
    /// Logs on entry and hands back to Floating on its first Update.
    /// </summary>
    public class GhostStateFreeMotionReturnToPosition : GhostState
    {
        public GhostStateFreeMotionReturnToPosition(FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
        {
        }

	    public override void OnEnter ()
	    {
		    Debug.LogError("GhostStateFreeMotionReturnToPosition Enter");
	    }

	    public override void OnExit ()
	    {
	    }

        public override void Update()
        {
	        ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating));
        }
    }


    /// <summary>
    /// Flies the ghost in local space to a random destination picked on entry. It accelerates along
    /// a fixed direction, then brakes, and returns to Floating when it stops, reaches the arrival
    /// radius, or enters stasis.
    /// </summary>
    class GhostStateFreeMotionTravelling : GhostState
    {
        private Vector3 destination;
        DifficultyStats.FreeMotionTravellingStats stateStats;
        bool isReceivingDamage = false;
        float initDistance;
        AudioManager audioManager;
	    Vector3 direction = Vector3.zero;
		Vector3 velocity = Vector3.zero;

		public GhostStateFreeMotionTravelling(FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
        {
            stateStats = difficultyStats.FreeMotionTravelling;
            audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager>();
        }

        public override void OnEnter()
        {
            // RandomizeGhostPosition comes from the GhostState base, and the destination stays
            // fixed for this trip.
            DetermineDestination();
            initDistance = Vector3.Distance(ghostAI.transform.localPosition, destination);
			direction = Vector3.Normalize(destination - ghostAI.transform.localPosition);

            // A taunt plays only when this roll is 0, using one of two clips chosen at random.
            int rand = NGUITools.RandomRange(0, 3);
            if(rand == 0)
            {
                audioManager.PlayAudio(((NGUITools.RandomRange(0, 1) == 0) ? AudioManager.GHOST_TAUNT_1 : AudioManager.GHOST_TAUNT_2) + GhostManager.Instance.GhostGenderName);
            }

            BRATEVELEventManager.Instance.AddListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
            BRATEVELEventManager.Instance.AddListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
        }

        public override void OnExit()
        {
            velocity = Vector3.zero;
            isReceivingDamage = false;
            BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
            BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
        }

	    public override void Update ()
	    {
			if(ghostAI.IsInStasisMode)
			{
				GoBackToFloating();
			}
	        else
	        {
		        DetermineArrival();
		        ChangeVelocity();
		        ghostAI.LookAtCamera();
		        PlayAnimation();
	        }
	    }

        /// <summary>
        /// Detaches the same listeners as OnExit, for when the machine is torn down while this
        /// state is active.
        /// </summary>
        public override void Destroy()
        {
            BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
            BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
        }

	    private void ChangeVelocity ()
	    {
			Vector3 currentPos = ghostAI.transform.localPosition;
			float distFromDest = Vector3.Distance(currentPos, destination);
			// Example: with initDistance 10 the ghost accelerates while more than 5 units away,
			// then slows by subtracting along the same direction each frame.
			if(distFromDest > initDistance/2)
			{                                                                        
				velocity += direction * stateStats.Acceleration * Time.deltaTime;
			} 
			else if(velocity.magnitude > stateStats.Deceleration * Time.deltaTime)
			{ 
				velocity -= direction * stateStats.Deceleration * Time.deltaTime;
			}
			else if(velocity.magnitude < -stateStats.Deceleration * Time.deltaTime)
			{ 
				velocity += direction * stateStats.Deceleration * Time.deltaTime;
			}
			else
			{
				// Once speed is no more than one deceleration step, the ghost stops and floating
				// resumes, even if it is short of the destination.
				velocity = Vector3.zero;
				ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating));
			}
			Vector3 ghostPos = ghostAI.transform.localPosition;
			ghostPos += (((velocity) * Time.deltaTime));
			ghostAI.transform.localPosition = ghostPos;			
	    }

        private void PlayAnimation()
        {
            if (!isReceivingDamage)
            {
                animManager.PlayIdle();
            }
            else
            {
                animManager.PlayHit();
            }
        }

        private void DetermineArrival()
        {
            // Reaching the difficulty's arrival radius returns to Floating before braking
            // finishes.
            if (Vector3.Distance(ghostAI.transform.localPosition, destination) < stateStats.ArrivalToDestinationDistance)
            {
	            GoBackToFloating();
            }
        }

        private void DetermineDestination()
        {
	        destination = RandomizeGhostPosition();
        }

        private void GoBackToFloating()
        {
            ownerFSM.ChangeState(typeof(GhostStateFreeMotionFloating));
        }

        public bool BeamGhostTriggerEnter(object obj)
        {
            isReceivingDamage = true;
            return false;
        }

        public bool BeamGhostTriggerExit(object obj)
        {
            isReceivingDamage = false;
            return false;
        }


    }


}
