/*
 * Runs the ghost's opening phase as one FSM state, which ends by switching to
 * GhostStateInitialMotion. OnEnter stores the ghost's local position, listens for the skip event
 * and starts two coroutines. One waits out the intro animation, opens a portal during the reaction
 * animation if the stats ask for it, and then changes state. The other loops laugh sounds for as
 * long as this state is current. Meanwhile, Update eases the ghost toward the stored offset taken
 * relative to the camera. The normal path and the skip path both end in LoadNextState, whose
 * current-state check makes whichever finishes later do nothing.
 */
using UnityEngine;
using System.Collections;

public class GhostStateIntro : GhostState
{
    private float transitionSkipDelay = .1f;
    private float followCameraTime;
    
    private float followCameraSpeed = .05f;
	
	private Transform ghostTransform;
	
	private Transform cameraTransform;
	
	private Vector3 initGhostPosition = Vector3.zero;
	
	private float minGhostDistance = 1f;
	
	private AudioManager audioManager;
	private float laughSoundDelay = 1.8f;
 
	public GhostStateIntro(FSM owner, GhostAI ghostAI) : base( owner, ghostAI)
	{
		
	}
	
	public override void OnEnter()
	{
		// The stored position has two uses: Update treats it as an offset in camera space, and
		// OnExit restores it.
		initGhostPosition = ghostAI.transform.localPosition;
		ghostTransform = ghostAI.transform;
		cameraTransform = Camera.mainCamera.transform;

        BRATEVELEventManager.Instance.AddListener(SkipIntro, BRATEVELEventDefines.SKIP_INTRO);
		
        // The value PlayIntro returns is used as the wait, in seconds, before the reaction step.
        ghostAI.StartCoroutine(TransitionNextToStateWithDelay(
            animManager.PlayIntro() ));
		
		audioManager = GameObject.FindGameObjectWithTag(
			GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>();
			
		// The loop ends by itself once the FSM has left this state, so OnExit does not need to
		// stop it.
		ghostAI.StartCoroutine(PlayLaughSound());
	}
	
	public override void OnExit()
	{
		// Later states start from the position the ghost had before the intro, not from wherever
		// the camera-follow left it.
		ghostAI.transform.localPosition = initGhostPosition;
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.INTRO_PHASE_ENDED);
        BRATEVELEventManager.Instance.DetachListener(SkipIntro, BRATEVELEventDefines.SKIP_INTRO);
	}
	
	public override void Update()
	{
		ghostAI.LookAtCamera();
		
		Vector3 transformedPoint = cameraTransform.TransformPoint(initGhostPosition);
		followCameraTime += Time.deltaTime;
		
		// The lerp factor grows with time spent far from the target. At speed .05 it is .05 after
		// 1 s and reaches 1 (a full snap) after 20 s.
		ghostTransform.localPosition = Vector3.Lerp(ghostTransform.localPosition,
			transformedPoint, followCameraSpeed*followCameraTime);
			
		if( Vector3.Distance(ghostTransform.localPosition, transformedPoint)
			< minGhostDistance)
		{
			// Within one unit the timer resets, so the pull softens again instead of staying at a
			// full snap.
			followCameraTime = 0;
		}
	}
	
	private void LoadNextState()
	{
		// Both the delayed transition and the skip call this, so the guard keeps a late caller
		// from changing state twice or after the state has been left.
		if( ownerFSM.CurrentState == this)
		{
			ownerFSM.ChangeState( typeof(GhostStateInitialMotion));
		}
	}
	
	private IEnumerator TransitionNextToStateWithDelay( float delay )
	{	
		yield return new WaitForSeconds(delay);

    	MainScene mainScene = GameObject.FindGameObjectWithTag( 
    		GOTagDefines.MAIN_SCENE).GetComponent<MainScene>();
        
        if( ghostStats.PortallingConfig.PortalsDuringIntro )
        {
            mainScene.EnablePortal(true);
        }
        
        yield return new WaitForSeconds(animManager.PlayIntroReact());
		
		if( ghostStats.PortallingConfig.PortalsDuringIntro )
        {
            mainScene.EnablePortal(false);
        }
		
		LoadNextState();
	}
	
	private IEnumerator TransitionNextToStateSkip()
	{	
		yield return new WaitForSeconds(transitionSkipDelay);
		
		LoadNextState();
	}
	
	private IEnumerator PlayLaughSound()
	{	
		while(ownerFSM.CurrentState == this)
		{
			// The clip name joins the laugh prefix, a random number and the ghost's gender name.
			audioManager.PlayAudio(AudioManager.GHOST_LAUGH+NGUITools.RandomRange(
				1, 
				4)+
                GhostManager.Instance.GhostGenderName);
			
			yield return new WaitForSeconds(laughSoundDelay);
		}
	}
	
	public bool SkipIntro(System.Object obj)
	{

        if (ghostAI != null)
        {
            // The skip path waits only transitionSkipDelay, and the normal coroutine may still be
            // running when it does; LoadNextState's guard covers that case.
            ghostAI.StartCoroutine(TransitionNextToStateSkip());
        }
		return false;
	}
}
