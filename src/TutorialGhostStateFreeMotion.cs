/*
 * Runs the tutorial ghost's scripted opening as one state that advances through an enum of steps.
 * It plays the intro, moves the ghost up and back, and waits for the calibration collider to
 * report the ghost. It then moves the ghost right and down, waits again, and plays an attack that
 * damages the player. After that, beam contact events drive the hit animations and the trap event
 * sets the final step. Update performs the moves and the checks, while event handlers added in the
 * constructor and removed in Destroy change the shared flags and the current step.
 */
using UnityEngine;
using System.Collections;

public class TutorialGhostStateFreeMotion : GhostState 
{
	/// <summary>
	/// The first move goes 40 up and 30 back; the second goes 30 right and 20 (half of 40) down.
	/// </summary>
	private float ghostPosUpOffset = 40f;
	private float ghostPosFwOffset = 30f;
	private float ghostPosRightOffset = 30f;
	private float movementSpeed = 0.5f;
	private float minDistanceToTarget = 1f;
	
	private Vector3 newGhostPos = Vector3.zero;
	
	private float movementTime = 0f;
	
	private Vector3 trapPos = new Vector3(20, 0, 0);
	
	private enum TutorialStepEnum
	{
		GHOST_GOES_UP,  //Phase 1
		GHOST_GOES_RIGHT,  //Phase 2
		GHOST_ATTACKS,  //Phase 3
		PLAYER_DEALS_DAMAGE,  //Phase 4
		PLAYER_OVERHEATS,  //Phase 5
		GHOST_TRAP  //Phase 6
	}
	
	private bool moveToNewPos = false;
	
	private CalibrationCollider calibrationCollider;

	private TutorialStepEnum tutorialStep = TutorialStepEnum.GHOST_GOES_UP;

	private GameObject beamButtonClickGO;

	private int playerDamage = 40;

	//This is the amount of time that there'll be between the title animation (Hit) and the popup showing up.
	private float delayBeforeSecondPopup = 1.5f;

	private bool isReceivingDamage = false;

	GhostBattleIndicator indicator;

	public TutorialGhostStateFreeMotion(FSM owner, GhostAI ghostAI) : base(owner, ghostAI)
	{
		// Listeners are added at construction rather than in OnEnter, so they stay attached until
		// Destroy, even while another state is current.
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(BeamGhostTriggerEnter), BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(BeamGhostTriggerExit), BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);

		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(TransitionToTrap), BRATEVELEventDefines.TRANSITION_TO_TRAP);

		BRATEVELEventManager.Instance.AddListener(new NotificationDelegate(GunIsReady), BRATEVELEventDefines.GUN_IS_READY);

		calibrationCollider = GameObject.FindGameObjectWithTag(GOTagDefines.CALIBRATION_COLLIDER_TAG).GetComponent<CalibrationCollider>();
		// Passing true includes inactive children, so the beam button is found even while it is
		// hidden; GunIsReady activates it later.
		beamButtonClickGO = GameObject.Find(GONameDefines.BATTLE_UI_NAME).GetComponentsInChildren<BeamButtonClick>(true)[0].gameObject;
	}
	
	public override void Destroy()
	{
		// Detaching with fresh delegates works because C# delegates compare equal when they wrap
		// the same method on the same instance.
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(BeamGhostTriggerEnter), BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(BeamGhostTriggerExit), BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);

		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(TransitionToPreTrap), BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(TransitionToTrap), BRATEVELEventDefines.TRANSITION_TO_TRAP);

		BRATEVELEventManager.Instance.DetachListener(new NotificationDelegate(GunIsReady), BRATEVELEventDefines.GUN_IS_READY);
	}
	
	public override void OnEnter()
	{
		// Only the first step starts the scripted intro, so entering this state again later does
		// not replay it.
		if(tutorialStep == TutorialStepEnum.GHOST_GOES_UP)
		{
			ghostAI.StartCoroutine(TutorialMotionCoroutine());
		}

		indicator = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_BATTLE_INDICATOR).GetComponent<GhostBattleIndicator>();

	}

	private IEnumerator TutorialMotionCoroutine()
	{
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.RECALIBRATION);
		calibrationCollider.Deactivate();
		
		yield return new WaitForSeconds(animManager.PlayIntro());

		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.TUTORIAL_INTRO_PHASE_ENDED);
		
		yield return new WaitForSeconds(animManager.PlayIntroReact ());
		
		// Reparents the ghost under the main scene object, so the local-position targets below are
		// relative to that parent.
		ghostAI.transform.parent = GameObject.FindGameObjectWithTag(GOTagDefines.MAIN_SCENE).transform;
		
		tutorialStep = TutorialStepEnum.GHOST_GOES_UP;
		
		// With the ghost at local (0, 0, 0) and world-aligned axes, this gives (0, 40, -30).
		newGhostPos = ghostAI.transform.up * ghostPosUpOffset + ghostAI.transform.localPosition
			- ghostPosFwOffset * ghostAI.transform.forward;
		
		moveToNewPos = true;

		TutorialRootBattleScript.Instance.PhaseOne();
	}
	
	public override void OnExit()
	{
		
	}

	//Ghost takes the bullet hit in the face.
	//Coroutine just replicates behaviour in GhostAI, removing the motion behaviour (keepFacingPlayer / trapping) in between.
	private IEnumerator PerformAttack()
	{
		// The red edge sprite appears halfway through the attack clip, and the player damage of 40
		// is queued at its end.
		float animDuration = animManager.PlayRangedAttack();
		
		yield return new WaitForSeconds(animDuration / 2f);
		
		ghostAI.ShowRedEdgeSprite();
		
		yield return new WaitForSeconds(animDuration / 2f);
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.DAMAGE_PLAYER, playerDamage);

		//Create new context for the dialog with the user
		yield return new WaitForSeconds(delayBeforeSecondPopup);
		tutorialStep = TutorialStepEnum.PLAYER_DEALS_DAMAGE;
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.ANIMATE_GUN_IN);
	}
		

	bool isFirstHit = true;
	
	//Show full damage animation while tutorial player hasn't overheated
	public override void Update()
	{	
		ghostAI.LookAtCamera();
		
		if(moveToNewPos)
		{

			animManager.PlayIdle();
			movementTime += Time.deltaTime;
			// The lerp factor grows with elapsed time, so the motion speeds up. At speed 0.5 the
			// factor reaches 1 after 2 seconds, but the move normally ends sooner, once the ghost
			// is within 1 unit of the target.
			ghostAI.transform.localPosition = Vector3.Lerp
				(ghostAI.transform.localPosition, 
				newGhostPos, movementTime * movementSpeed);
			
			
			if(Vector3.Distance(ghostAI.transform.localPosition, newGhostPos) < minDistanceToTarget)
			{
				moveToNewPos = false;
				movementTime = 0f;
				calibrationCollider.Activate();
			}			
			
		}
		else if(calibrationCollider.IsCollidingWithGhost && tutorialStep == TutorialStepEnum.GHOST_GOES_UP)
		{
			AnalyticsManager.Instance.TutorialEvent(0, "CompleteFindGhost1");

			tutorialStep = TutorialStepEnum.GHOST_GOES_RIGHT;
			calibrationCollider.Deactivate();
			
			// Continuing the example, from (0, 40, -30) the next target is (30, 20, -30).
			newGhostPos = ghostAI.transform.right * ghostPosRightOffset + ghostAI.transform.localPosition
				- ghostAI.transform.up * (ghostPosUpOffset / 2f);
			
			moveToNewPos = true;

			TutorialRootBattleScript.Instance.PhaseTwo();
		}

		else if(calibrationCollider.IsCollidingWithGhost && tutorialStep == TutorialStepEnum.GHOST_GOES_RIGHT)
		{
			AnalyticsManager.Instance.TutorialEvent(1, "CompleteFindGhost2");

			moveToNewPos = false;	
			tutorialStep = TutorialStepEnum.GHOST_ATTACKS;
			
			calibrationCollider.Deactivate();
			
			// The attack runs as a coroutine on the GhostAI, so the step stays GHOST_ATTACKS until
			// PerformAttack sets PLAYER_DEALS_DAMAGE after the hit and the popup delay.
			ghostAI.StartCoroutine(PerformAttack());

			TutorialRootBattleScript.Instance.Done();
		}
		else if(tutorialStep == TutorialStepEnum.PLAYER_DEALS_DAMAGE || tutorialStep == TutorialStepEnum.PLAYER_OVERHEATS)
		{
			// While the beam is off, the ghost plays its intro reaction; while the beam touches
			// it, it plays the hit animation and logs the first hit only once.
			if(!isReceivingDamage)
			{
				animManager.PlayIntroReact();
			}
			else
			{
				if(isFirstHit)
				{
					isFirstHit = false;
					AnalyticsManager.Instance.TutorialEvent(2, "CompleteShootGhost");
				}


				animManager.PlayHit();
			}
		}
		
		// Checked every frame in every step, so the tutorial popup closes whenever the indicator
		// reports the ghost on screen.
		if (indicator.IsGhostOnScreen())
		{
			TutorialRootBattleScript.Instance.Close();
		}

	}
	
	private bool BeamGhostTriggerEnter (object obj)
	{
		isReceivingDamage = true;
		
		// The first beam contact after the attack moves the step to PLAYER_OVERHEATS; Update
		// handles both steps the same way.
		if(tutorialStep == TutorialStepEnum.PLAYER_DEALS_DAMAGE)
		{
			tutorialStep = TutorialStepEnum.PLAYER_OVERHEATS;
		}

		return false;
	}
	
	private bool BeamGhostTriggerExit (object obj)
	{
		isReceivingDamage = false;
		return false;
	}
	
	private bool TransitionToPreTrap(object obj)
	{
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.ENABLE_TRAP_BUTTONS);
		return false;
	}

	private bool TransitionToTrap(object obj)
	{
		AnalyticsManager.Instance.TutorialEvent(3, "CompleteOpenContainer");

		tutorialStep = TutorialStepEnum.GHOST_TRAP;

		trapPos = trapPos + ghostAI.transform.localPosition;

		return false;
	}

	private bool GunIsReady(object obj)
	{
		beamButtonClickGO.SetActiveRecursively(true);
		
		return false;
	}
}
