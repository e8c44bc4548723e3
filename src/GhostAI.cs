using UnityEngine;

/// <summary>
/// Per-ghost battle behaviour: drives a state machine, listens for battle events and toggles
/// visibility, colliders and the capsule light.
/// </summary>
[RequireComponent(typeof(GhostStats))]
public class GhostAI : BaseBattleGhostAI
{
	[SerializeField]
	private GhostAnimManager animManager = new GhostAnimManager();

	[SerializeField]
	//SUPER IMPORTANT TO ALWAYS HAVE THIS SPELLED EXACTLY THE NAME OF THE GAME OBJECT
	//THAT HAS THE LOOK ANIMATION ATTACHED
	private string animClipGameObjectName = "char001_PAX";
    
    [SerializeField]
    private string localControlNameSpecific = string.Empty;

	[SerializeField]
	private UnityEngine.Renderer ghostVisibilityPlaneRenderer;

	//This variable is just used in the GhostStateEscape class
	//It is the total and current time count to show the effect of the ghost being slowed down
	private float stasisModeTotalTime = 4.0f;
	/// <summary>
	/// Resets to zero on each stasis hit, so a new hit restarts the full 4 seconds.
	/// </summary>
	private float stasisModeTimeCount = 0;

	public GhostAnimManager AnimManager
	{
		get
		{
			return animManager;
		}
	}

	public Transform TrapTransform
	{
		get
		{
			return trapTransform;
		}
	}

	protected GhostStateMachine ghostFSM;
    private Collider ghostCollider;
    
    private GameObject capsuleLightning;
    
    private Vector3 savedLocalPosition;

	private Renderer[] renderers;
	/*******   PROJECTILEMOTION COMPONENT   ******/
	private RedEdgeImpactManager redEdgeImpactManager;
	
	private Transform trapTransform;

    private ProjectileMotion projectileMotion;
    private bool isInStasisMode = false;
    public bool IsInStasisMode
    {
        get
        {
            return isInStasisMode;
        }
        // Setting this also changes the animation speed, so always go through the property rather
        // than the field.
        private set
        {
            isInStasisMode = value;
            animManager.ChangeAnimationsSpeed(isInStasisMode);
        }
    }

    /**** Is the ghost in the air  ****/
    //This is now just the ghost's collider disabled


    public bool IsVisible
    {
        get
        {
            // Visibility here means the collider is enabled, not that renderers are on.
            if (ghostCollider)
            {
                return ghostCollider.enabled;
            }
            return false;
        }
    }

	//STARTUP---------------------------------------------------------------
	public override void Init() 
	{
		base.Init();
        bool foundAnimatedChild = false;
        Animation[] animations = GetComponentsInChildren<Animation>();
        foreach (Animation anim in animations)
        {
            if (animClipGameObjectName == anim.name)
            {
                animManager.Init(anim);
                foundAnimatedChild = true;
                break;
            }
        }
        if (!foundAnimatedChild)
        {
            Debug.LogError(" The game object that has the animation is wrong. please set animClipGameObjectName to the correct name");
        }
        // The first collider found is taken as the ghost's hit collider and is reparented below.
        ghostCollider = gameObject.GetComponentInChildren<Collider>();
        projectileMotion = gameObject.GetComponentInChildren<ProjectileMotion>();
		// Throws if no object carries the trap tag; the trap is hidden until the trapping states
		// need it.
		trapTransform = GameObject.FindGameObjectWithTag(GOTagDefines.TRAP_TAG).transform;
			
		trapTransform.gameObject.SetActiveRecursively(false);
			
		//Get the red edge sprite that the ghost will turn on when an attack goes through and signify the shield is broken
		redEdgeImpactManager = GameObject.FindGameObjectWithTag(GOTagDefines.RED_EDGE_SPRITE).GetComponent<RedEdgeImpactManager>();
		
		// Runs after the trap and red-edge lookups so states created in the FSM can use them.
		InitFSM();
        //Setup light
        capsuleLightning = GameObject.Find(GONameDefines.CAPSULE_LIGHT_NAME);
        if (!capsuleLightning)
        {
            GONameDefines.LogError(GONameDefines.CAPSULE_LIGHT_NAME);
        }
        else
        {
            EnableCapsuleLightning(false);
            //FInd the ghost controller root game object so we can parent and detach the ghost when it jumps through the screen
            localGhostRoot = GameObject.Find(GOTagDefines.LOCAL_GHOST_ROOT);
            if (!localGhostRoot)
            {
                //Make this work with the legacy control
                localGhostRoot = GameObject.Find(localControlNameSpecific);
            }

            if (localGhostRoot)
            {
                //Make the capsule a child of the root LOCAL Root, also make the collider a child of the local root
                //This will make the local game object having a text field parented to it SeUpOffsets work correcty
                capsuleLightning.transform.parent = localGhostRoot.transform;
                ghostCollider.transform.parent = localGhostRoot.transform;
            }
            else
            {
                GONameDefines.LogError(GOTagDefines.LOCAL_GHOST_ROOT);
            }
        }
		
		// Hiding the renderer kills the animations at unpredicable times so lets just find a different way
		renderers = GetComponentsInChildren<Renderer>();
        
        //Listen for the boss to get hit when the ray reaches the boss
        BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        BRATEVELEventManager.Instance.AddListener(TransitionToTrap, BRATEVELEventDefines.TRANSITION_TO_TRAP);
        BRATEVELEventManager.Instance.AddListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
        BRATEVELEventManager.Instance.AddListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);

        BRATEVELEventManager.Instance.AddListener(EnableGhostPostBattle, BRATEVELEventDefines.ENABLE_GHOST_POST_BATTLE);
        BRATEVELEventManager.Instance.AddListener(TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.AddListener(StasisBeamGhostTriggerEnter, BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_ENTER);
    
		BRATEVELEventManager.Instance.AddListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);
	}

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (ghostFSM != null)
        {
            // Lets states release anything they hold before the listeners go away.
            ghostFSM.Destroy();
        }
        BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        BRATEVELEventManager.Instance.DetachListener(TransitionToTrap, BRATEVELEventDefines.TRANSITION_TO_TRAP);
        BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerEnter, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER);
        BRATEVELEventManager.Instance.DetachListener(BeamGhostTriggerExit, BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);

        BRATEVELEventManager.Instance.DetachListener(EnableGhostPostBattle, BRATEVELEventDefines.ENABLE_GHOST_POST_BATTLE);
        BRATEVELEventManager.Instance.DetachListener(TransitionToPostBattle, BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
        BRATEVELEventManager.Instance.DetachListener(StasisBeamGhostTriggerEnter, BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_ENTER);

		BRATEVELEventManager.Instance.DetachListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);
    }
    
    void OnEnable()
	{
        EnableCapsuleLightning(false);
    }

    /**********  UPDATE  *************/
	void Update()
	{
		// The state machine updates before the stasis timer, so states see stasis still on during
		// the frame it expires.
		ghostFSM.Update();
			
		if (IsInStasisMode)
		{
			stasisModeTimeCount += Time.deltaTime;
			if (stasisModeTimeCount >= stasisModeTotalTime)
			{
				stasisModeTimeCount = 0;
				IsInStasisMode = false;
			}
		}
	}
	void FixedUpdate()
	{
		ghostFSM.FixedUpdate();
	}

    public bool IsGhostVisibleOnScreen()
    {
        // Treated as visible when no visibility plane is set.
        bool isVisible = true;
        if (ghostVisibilityPlaneRenderer)
        {
            isVisible = ghostVisibilityPlaneRenderer.isVisible;
        }
        return isVisible;
    }
	public void SetVisible(bool isVisible)
	{
		bool needsReRender = false;
		foreach (Renderer _renderer in renderers)
		{
			// Anim follower renderers are skipped so their own visibility is left alone; a
			// destroyed entry also lands in the else branch.
			if (_renderer != null && _renderer.gameObject.tag != GOTagDefines.ANIM_FOLLOWER_RENDERER)
			{
				_renderer.enabled = isVisible;
			}
			else
			{
				needsReRender = true;
			}
		}
		
		//We need to re-render the renderer array in the case where the anim follower game object
		//has been destroyed
		if (needsReRender)
		{
			renderers = GetComponentsInChildren<Renderer>();
		}
			
		//If we are enabling the collider then we are potentially getting hit so start the attack counter
		if (ghostCollider)
		{
			ghostCollider.enabled = isVisible;
		}
		
		// Only the object named like the Orb value has a lens flare; it throws if that child is
		// missing.
		if (gameObject.name == GhostNameEnum.Orb.ToString())
		{
			gameObject.GetComponentInChildren<LensFlare>().enabled = isVisible;
		}

		// A hidden ghost counts as attacking, so showing her stops the attack and hiding her
		// starts it.
		SetGhostAttacking(!isVisible);
	}
	
	//The ghost is either attacking if she is not visible and in the air so set the timer and stop it
	//if she is back on the scene
	public void SetGhostAttacking(bool isAttacking)
	{
		LockOnManagerRef.GhostAttacking(isAttacking);
	}
	
	//Initialization of the FSM and setting the first state
	protected virtual void InitFSM()
	{
		// States register themselves with the machine in their constructor.
		ghostFSM = new GhostStateMachine(this);
		
		//This is the state you will start with.
		ghostFSM.ChangeState(typeof(GhostStateIntro));
	}

   
    //lighting the fire cone ....
    protected void EnableCapsuleLightning(bool isEnabled)
    {
        // The active check avoids recursive activation when nothing changes.
        if (capsuleLightning != null && capsuleLightning.active != isEnabled)
        {
            capsuleLightning.SetActiveRecursively(isEnabled);
        }
    }


    //Saving off where the ghost just was so you can keep her above the trap's fire cone
    //This is used after a melee attack because the ghost is slightly off of where 
    //the cone burns
    public void SaveLocalPosition()
    {
        savedLocalPosition = transform.localPosition;
    }

    public Vector3 LastSavedLocalPosition()
    {
        return savedLocalPosition;
    }

    public float ThrowProjectile()
    {
        projectileMotion.Throw();

        // Fixed duration the caller waits after the throw.
        return 3.0f;
    }

    public void ShowRedEdgeSprite()
    {
        //Show the jarring particle effect / sprite when the ghost has broken through the shield
        if (redEdgeImpactManager != null)
        {
            redEdgeImpactManager.Show();
        }
    }

    public void TransitionToFreeMotion()
    {
        ghostFSM.ChangeState(typeof(GhostStateFreeMotion));
    }

    public void TransitionToPortalling()
    {
        ghostFSM.ChangeState(typeof(GhostStatePortalling));
    }
    //Callback events 
    protected virtual bool TransitionToPreTrap(object transitionToTrap)
    {
        ghostFSM.ChangeState(typeof(GhostStatePreTrapping));
        LookAtCamera();
        EnableCapsuleLightning(true);
		ghostAttackSprite.Hide();
        
        return false;
    }

    //Add a method to have the ghost go to post battle mode - in the horizontal position + balls
    protected virtual bool TransitionToPostBattle(object obj)
    {
        //We need to stop the ghost behind the burn zone too
        StopAllCoroutines();
        gameObject.transform.parent = null;
        //Set this ridiculous position so the ghost doesn't follow the player while in the trap
        gameObject.transform.position = Vector3.one * 1000.0f;
        ghostFSM.ChangeState(typeof(GhostStateIdle));

        if (ghostVisibilityPlaneRenderer)
        {
            // After this, IsGhostVisibleOnScreen always returns true.
            Destroy(ghostVisibilityPlaneRenderer.gameObject);
        }
        return false;
    }

    protected virtual bool TransitionToTrap(object transitionToTrap)
    {
        //Setup the animation for the trap - she is landing her trap
        ghostFSM.ChangeState(typeof(GhostStateTrapping));
        
		return false;
	}
	
	private bool BattlePaused(object isPausedObj)
	{
		bool isPaused = (bool)isPausedObj;
		if (isPaused)
		{
			// Disabling stops Update and FixedUpdate, freezing the state machine and the stasis
			// timer.
			this.enabled = false;
		}
		else
		{
			//Pause was removed, so get the ghost running again
			this.enabled = true;
		}
		
		return false;
	}

    public bool StasisBeamGhostTriggerEnter(object obj)
    {
        stasisModeTimeCount = 0;
        IsInStasisMode = true;
        return false;
    }

    private bool BeamGhostTriggerEnter(object obj)
    {
        EnableCapsuleLightning(true);
        return false;
    }

    private bool BeamGhostTriggerExit(object obj)
    {
        //Turn the capsule lightning back off
        EnableCapsuleLightning(false);
        return false;
    }

    private bool EnableGhostPostBattle(object obj)
    {
        //Enable the components that won't interfere with us.
        gameObject.GetComponent<PostBattleGhostManager>().enabled = true;
        
        // This script is switched off while the object tree is reactivated, so the post-battle
        // manager takes over.
        this.enabled = false;
        gameObject.SetActiveRecursively(true);
        //We need to make sure the capsule is charged again
        EnableCapsuleLightning(false);
        SetVisible(true);
        return false;
    }
}
