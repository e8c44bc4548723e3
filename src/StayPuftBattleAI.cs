/*
 * Controls the StayPuft ghost in battle. Init hides the model, switches off both lightning
 * capsules, builds the state machine starting in StayPuftStateIntro and sets up the animations. It
 * also subscribes to four events that OnDestroy detaches again. Beam enter and exit events set
 * currentDamageArea, which the area queries test against the serialized collider lists. The
 * post-battle events first stop the battle and move the ghost away, then hand the object to
 * PostBattleGhostManager. DontDestroyOnLoad keeps the object across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StayPuftBattleAI : BaseBattleGhostAI
{
    [SerializeField]
    private StayPuftAnimManager animManager = new StayPuftAnimManager();
    
    [SerializeField]
    private GameObject capsuleLightningHead;
    
    [SerializeField]
    private GameObject capsuleLightningArm;
    
    [SerializeField]
    private List<GameObject> highDamageAreas,lowDamageAreas,
        leftAttackColliders, rightAttackColliders;
	
	[SerializeField]
	private StayPuftNoiseController noiseController;
    
    protected StayPuftStateMachine ghostFSM;
    protected GameObject currentDamageArea;
    
    private AttackDirectionStayPuftEnum currentAttackDirection;
    
    private bool isInBattlePhase = true;

	private AudioManager battleAudioManager;

    #region GetSet
    public bool IsReceivingDamage
    {
        // True while a beam-enter event has given a GameObject and no exit event has come since.
        get { return currentDamageArea != null;}
    }
    
    public StayPuftAnimManager AnimManager
    {
        get { return animManager; }
    }
    
    public AttackDirectionStayPuftEnum CurrentAttackDirection
    {
        set { currentAttackDirection = value; }
        get { return currentAttackDirection; }
    }

	public StayPuftNoiseController NoiseController
	{
		get { return noiseController; }
	}
	
	public AudioManager BattleAudioManager
	{
		get { return battleAudioManager; }
	}
	#endregion

    public override void Init()
    {
        base.Init();
        
        // The root is found by its object name in the scene; if it is missing, only a log message
        // is written here.
        localGhostRoot = GameObject.Find("gb_chara003_stayPuft");
        
        if(!localGhostRoot)
        {
            Debug.Log("Null directional control");
        }
        
        // Needs localGhostRoot, so it must come after the lookup above.
        HideModel(true);
        capsuleLightningHead.SetActiveRecursively(false);
        capsuleLightningArm.SetActiveRecursively(false);

        InitFSM();
        InitAnimManager();
        
        battleAudioManager = GameObject.FindGameObjectWithTag(
			GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>();

        BRATEVELEventManager.Instance.AddListener( BeamGhostTriggerEnter,
            BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
        BRATEVELEventManager.Instance.AddListener( BeamGhostTriggerExit,
            BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
        BRATEVELEventManager.Instance.AddListener( TransitionToPostBattle,
            BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.AddListener( EnableGhostPostBattle,
            BRATEVELEventDefines.ENABLE_GHOST_POST_BATTLE);

		DontDestroyOnLoad(gameObject);
    }
    
    protected override void OnDestroy()
    {
        base.OnDestroy();
        BRATEVELEventManager.Instance.DetachListener( BeamGhostTriggerEnter,
            BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
        BRATEVELEventManager.Instance.DetachListener( BeamGhostTriggerExit,
            BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
         BRATEVELEventManager.Instance.DetachListener( TransitionToPostBattle,
            BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
       BRATEVELEventManager.Instance.DetachListener( EnableGhostPostBattle,
            BRATEVELEventDefines.ENABLE_GHOST_POST_BATTLE);
            
        // ghostFSM stays null if Init never ran.
        if( ghostFSM != null)
        {
            ghostFSM.Destroy();
        }        
    }
    
    private void Update()
    {
        // Init must run before the first Update, because ghostFSM is only created there.
        ghostFSM.Update();
        
        if( isInBattlePhase )
        {
            LookAtCamera();
        }
    }
    
    private void InitAnimManager()
    {
        animManager.Init( LocalGhostRoot.GetComponent<Animation>());
    }
    
    protected void InitFSM()
    {
        ghostFSM = new StayPuftStateMachine( this);
        ghostFSM.ChangeState( typeof( StayPuftStateIntro));
    }
    
    public void HideModel( bool isHiden)
    {
        // By default this skips renderers on inactive children, so those are neither hidden nor
        // shown.
        Renderer[] renderers = localGhostRoot.GetComponentsInChildren<Renderer>();
        foreach( Renderer curRenderer in renderers)
        {
            curRenderer.enabled = !isHiden;
        }
    }
    
    #region BeamDetection
    public bool IsHighDamageArea()
    {
        // With no current area, Contains(null) is true only if the list holds a null entry.
        return highDamageAreas.Contains(currentDamageArea);
    }
    
    public bool IsLowDamageArea()
    {
        return lowDamageAreas.Contains(currentDamageArea);
    }
    
    public bool IsLeftAttackArea()
    {
        return leftAttackColliders.Contains(currentDamageArea);
    }
    
    public bool IsRightAttackArea()
    {
        return rightAttackColliders.Contains(currentDamageArea);
    }
    #endregion
    #region eventlisteners
    private bool BeamGhostTriggerEnter(System.Object obj)
    {
        // A payload that is not a GameObject clears the current area.
        currentDamageArea = obj is GameObject ? obj as GameObject : null;
        return false;
    }

    private bool BeamGhostTriggerExit(System.Object obj)
    {
        // Any exit event clears the area, whichever collider it came from.
        currentDamageArea = null;
        return false;
    }
    
    private bool TransitionToPostBattle(System.Object obj)
    {
        noiseController.EnableNoise( false);
        isInBattlePhase = false;
        // Stops camera facing and every coroutine on this component, and silences the noise.
        StopAllCoroutines();
        
        gameObject.transform.parent = null;
        // Detaches the ghost from its parent and places it at world position (1000, 1000, 1000).
        gameObject.transform.position = Vector3.one*1000;
        return false;
    }
    
    private bool EnableGhostPostBattle( System.Object obj)
    {
        gameObject.GetComponent<PostBattleGhostManager>().enabled = true;
        // Disabling this component stops its Update, so the FSM is no longer driven once the
        // post-battle manager takes over.
        enabled = false;
        gameObject.SetActiveRecursively(true);
        return false;
    }
    #endregion
}
