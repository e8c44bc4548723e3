/*
 * Drives the player's gun with a state machine of four nested states: an intro rotation, a
 * locked-on idle, a trapping phase and an empty default. The trapping phase moves the gun to and
 * from a pretrap pose. Event handlers switch the normal and stasis beam effects and their sounds.
 * Init must run first: it records poses, finds the beam systems, audio manager and ghost by tag,
 * builds the machine, attaches listeners and enters the intro state. Update forwards each frame to
 * the machine; OnDestroy detaches listeners, parks the machine in the default state and destroys
 * it.
 */
using UnityEngine;

public class GunBeamManager : BRATEVELBehaviour {
	
	[SerializeField]
	Transform pretrapTransform;
	
	[SerializeField]
	Transform gunBeamModelTransform;

	[SerializeField]
	protected Vector3 startGunRotation = new Vector3(-83.0f, 0.0f, 0.0f);
	
	/// <summary>
	/// Rest rotation taken from the scene in Init; the intro state rotates the gun from
	/// startGunRotation back to it.
	/// </summary>
	protected Quaternion endGunRotation;
	
	/// <summary>
	/// Mirrors whether the normal beam system is active; isStasisBeamEnabled stops the beam button
	/// from turning the normal beam on.
	/// </summary>
	protected bool isBeamEnabled;
	bool isStasisBeamEnabled;
	
	protected GameObject ghost;
	protected AudioManager audioManager;
	
	protected FSM fsm;
	
	protected GameObject beamSystemGO;
	GameObject stasisBeamSystemGO;
	
	protected GunBeamStats stats;
	
	#region Getters/Setters
	public Quaternion EndGunRotation {
		get { return endGunRotation; }
	}

	public Transform PretrapTransform {
		get { return pretrapTransform; }
	}
	
	/// <summary>
	/// These private getters still serve the nested state classes, which as nested types may read
	/// GunBeamManager's private members.
	/// </summary>
	GameObject Ghost {
		get { return ghost; }
	}
	
	bool IsBeamEnabled {
		get { return isBeamEnabled; }
	}
	
	GunBeamStats Stats {
		get { return stats; }
	}
	#endregion

	public override void Init () {
		// The scene rotation is stored before being replaced by the start rotation, so the rest
		// pose is not lost.
		endGunRotation = transform.localRotation;
		transform.localRotation = Quaternion.Euler( startGunRotation );
		
		stats = gameObject.GetComponentInChildren<GunBeamStats>();
		
		// Built after stats is found, because the trapping state's constructor copies
		// Manager.Stats and reads PretrapTransform.
		fsm = new GunBeamFSM( this );

		this.beamSystemGO 		= GameObject.FindGameObjectWithTag(GOTagDefines.BEAM_SYSTEM_TAG);
		stasisBeamSystemGO 		= GameObject.FindGameObjectWithTag(GOTagDefines.STUN_BEAM_SYSTEM_TAG);
		// The stasis beam starts hidden; only a STUN power-up event shows it.
		stasisBeamSystemGO.SetActiveRecursively(false);
		
		audioManager			= GameObject.FindGameObjectWithTag( GOTagDefines.BATTLE_AUDIO_MANAGER ).GetComponentInChildren<AudioManager>();
		// Logs only when the tagged object exists but has no AudioManager in its children; with no
		// tagged object, the call above already throws.
		if ( !this.audioManager ) {
			GONameDefines.LogError( GOTagDefines.BATTLE_AUDIO_MANAGER );
		}

		ghost 					= GameObject.FindGameObjectWithTag( GOTagDefines.GHOST_TAG );
		
		AttachListeners();
		
		// Entering the intro state turns the normal beam off and starts listening for the intro
		// events.
		fsm.ChangeState( typeof( GunBeamStateIntro ) );
	}
	
	void OnDestroy() {
		DetachListeners();
		// The intro and trapping states detach their own listeners in their Destroy overrides.
		fsm.ChangeState( typeof( GunBeamStateDefault ) );
		fsm.Destroy();
	}
	
	// Update is called once per frame
	void Update() {
		// fsm is null until Init, so Init must precede the first frame update.
		fsm.Update();
	}
	
	bool BeamButtonDown(object beamButtonDown) {
		// While stasis is on, the button leaves the normal beam off, but the beam sounds still
		// play.
		if( !isStasisBeamEnabled ) {
			EnableBeam( true );
		}
		audioManager.PlayAudioQueued( AudioManager.BEAM_SOUND_ON, AudioManager.BEAM_SOUND_ACTIVE, 0.8f );
		return false;
	}
	
	bool BeamButtonUp(object beamButtonUp) {
		// Releasing always turns the normal beam off and stops both beam sounds, whether or not
		// the beam was on.
		isBeamEnabled = false;
		StopBeam();
		audioManager.StopAudio( AudioManager.BEAM_SOUND_ON );
		audioManager.StopAudio( AudioManager.BEAM_SOUND_ACTIVE );
		return false;
	}
	
	bool TransitionToPreTrap(object transitionToPreTrap) {
		if(stasisBeamSystemGO) {
			stasisBeamSystemGO.SetActiveRecursively(false);
		}
		// Hides any stasis effect, then enters trapping, whose OnEnter turns the normal beam on.
		fsm.ChangeState( typeof( GunBeamStateTrapping ) );
		return false;
	}
	
	/// <summary>
	/// Also bound to GHOST_DEFEATED: stops both beam sounds and the normal beam.
	/// </summary>
	bool TrapCollided(object trapCollided) {
		audioManager.StopAudio( AudioManager.BEAM_SOUND_ON );
		audioManager.StopAudio( AudioManager.BEAM_SOUND_ACTIVE );
		EnableBeam( false );
		return false;
	}

	bool StasisEnabled(object obj) {
		// The payload is unboxed to int, so it must be a boxed int or an int-backed enum; null or
		// another boxed type throws. Power-ups other than STUN are ignored.
		PowerUpEnum.PowerUpsEnum powerupType = (PowerUpEnum.PowerUpsEnum) (int)obj;
		if( powerupType == PowerUpEnum.PowerUpsEnum.STUN ) {
			EnableStasisBeam( true );
		}
		return false;
	}

	bool StasisDisabled(object obj) {
		PowerUpEnum.PowerUpsEnum powerupType = (PowerUpEnum.PowerUpsEnum) (int)obj;
		if( powerupType == PowerUpEnum.PowerUpsEnum.STUN ) {
			EnableStasisBeam( false );
		}
		return false;
	}
	
	void StopBeam() {
		EnableBeam( false );
	}
	
	void EnableBeam( bool isEnabled ) {
		isBeamEnabled = isEnabled;
		beamSystemGO.SetActiveRecursively( isEnabled );
	}
	
	void EnableStasisBeam( bool isEnabled ) {
		isStasisBeamEnabled = isEnabled;
		// Enabling stasis forces the normal beam off so the two never show together. Disabling
		// stasis does not bring the normal beam back until the next button-down.
		if( isEnabled ) {
			EnableBeam( false );
		}
		
		stasisBeamSystemGO.SetActiveRecursively( isEnabled );
	}
	
	/// <summary>
	/// Each AddListener here needs a matching DetachListener below with the same handler and event.
	/// TrapCollided is registered twice, once per event.
	/// </summary>
	protected void AttachListeners()
	{
		BRATEVELEventManager.Instance.AddListener( BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN );
		BRATEVELEventManager.Instance.AddListener( BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP );
		BRATEVELEventManager.Instance.AddListener( TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP );
		BRATEVELEventManager.Instance.AddListener( TrapCollided, BRATEVELEventDefines.TRAP_COLLIDED );
		BRATEVELEventManager.Instance.AddListener( TrapCollided, BRATEVELEventDefines.GHOST_DEFEATED );
		
		BRATEVELEventManager.Instance.AddListener( StasisEnabled, BRATEVELEventDefines.POWERUP_ENABLED );
		BRATEVELEventManager.Instance.AddListener( StasisDisabled, BRATEVELEventDefines.POWERUP_DISABLED );
	}
	
	protected void DetachListeners()
	{
		BRATEVELEventManager.Instance.DetachListener( BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN );
		BRATEVELEventManager.Instance.DetachListener( BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP );
		BRATEVELEventManager.Instance.DetachListener( TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP );
		BRATEVELEventManager.Instance.DetachListener( TrapCollided, BRATEVELEventDefines.TRAP_COLLIDED );
		BRATEVELEventManager.Instance.DetachListener( TrapCollided, BRATEVELEventDefines.GHOST_DEFEATED );
		
		BRATEVELEventManager.Instance.DetachListener( StasisEnabled, BRATEVELEventDefines.POWERUP_ENABLED );
		BRATEVELEventManager.Instance.DetachListener( StasisDisabled, BRATEVELEventDefines.POWERUP_DISABLED );
	}

	protected class GunBeamFSM : FSM {
		/// <summary>
		/// Each state's base constructor adds it to this machine, so the new instances need not be
		/// kept.
		/// </summary>
		public GunBeamFSM (GunBeamManager gunBeamManager ) {
			new GunBeamStateIntro(this, gunBeamManager);
			new GunBeamStateLockOn(this, gunBeamManager);
			new GunBeamStateTrapping(this, gunBeamManager);
			new GunBeamStateDefault(this, gunBeamManager);
		}
	}

	protected abstract class GunBeamState : IState {
		private FSM owner;
		private GunBeamManager manager;
		
		/// <summary>
		/// Registering in the constructor puts a state in the machine as soon as it is created.
		/// </summary>
		public GunBeamState(FSM owner, GunBeamManager gunBeamManager) {
			this.owner = owner;
			this.manager = gunBeamManager;
			owner.AddState(this);
		}
		
		public FSM Owner { get { return owner; } }
		
		public GunBeamManager Manager { get { return manager; } }
		
		public abstract void OnEnter();
		public abstract void OnExit();
		public virtual void FixedUpdate() {}
		public abstract void Update();
		public virtual void Destroy() {}
	}
	
	/// <summary>
	/// Starts rotating on ANIMATE_GUN_IN, or on INTRO_PHASE_ENDED when no tutorial phone manager is
	/// tagged. It then eases the gun to its rest rotation and hands over to lock-on.
	/// </summary>
	protected class GunBeamStateIntro : GunBeamState {
		bool isRotating;
		float gunRotationAnimSpeed = 0.5f;
		float gunRotationAnimTime;
		
		AudioManager audioManager;
		
		
		public GunBeamStateIntro(FSM owner, GunBeamManager gunBeamManager) : base(owner, gunBeamManager){
		}
		
		public override void OnEnter() {
			// Uses GetComponent on the tagged object itself, unlike the manager's search of its
			// children.
			audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>(); 
			Manager.EnableBeam( false );
			AddListeners();
		}
		public override void OnExit() {
			DetachListeners();
		}
		
		public override void Destroy()
		{
			base.Destroy();
			DetachListeners();
		}
		
		public override void Update() {
			if( isRotating ) {
				gunRotationAnimTime += Time.deltaTime;
				// Eases from the current rotation toward the rest rotation with a parameter of
				// elapsed time × 0.5, which reaches 1.0 after 2 seconds of rotating.
				Manager.transform.localRotation = MathFx.Hermite( Manager.transform.localRotation, Manager.EndGunRotation, gunRotationAnimTime * gunRotationAnimSpeed );

				// Quaternion.Angle is in degrees; within 0.2° the intro counts as done.
				if( Quaternion.Angle( Manager.transform.localRotation, Manager.EndGunRotation ) < 0.2f ) {
					Owner.ChangeState( typeof( GunBeamStateLockOn ) );
				}
			}
		}
		
		void AddListeners() {
			BRATEVELEventManager.Instance.AddListener( IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED );
			BRATEVELEventManager.Instance.AddListener( EnableRotation, BRATEVELEventDefines.ANIMATE_GUN_IN );
		}
		
		void DetachListeners() {
			BRATEVELEventManager.Instance.DetachListener( IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED );
			BRATEVELEventManager.Instance.DetachListener( EnableRotation, BRATEVELEventDefines.ANIMATE_GUN_IN );	
		}

		bool EnableRotation(object obj) {
			isRotating = true;
			audioManager.PlayAudio( AudioManager.LOWER_GUN );
			return false;
		}
		
		bool IntroPhaseEnded(object obj) {
			// With a tutorial phone manager present, rotation waits for ANIMATE_GUN_IN instead.
			// The 0 is an ignored payload.
			if( GameObject.FindGameObjectWithTag( GOTagDefines.TUTORIAL_PHONE_MANAGER ) == null ) {
				EnableRotation( 0 );
			}
			return false;
		}
		
	}
	
	/// <summary>
	/// On entry it keeps the beam off and queues GUN_IS_READY. With no per-frame work, the machine
	/// stays here until an outside ChangeState such as the pre-trap transition.
	/// </summary>
	protected class GunBeamStateLockOn : GunBeamState {
		public GunBeamStateLockOn(FSM owner, GunBeamManager gunBeamManager) : base(owner, gunBeamManager){}
		
		public override void OnEnter() {
			Manager.EnableBeam( false );
			BRATEVELEventManager.Instance.QueueEvent( BRATEVELEventDefines.GUN_IS_READY );
		}
		public override void OnExit(){}
		public override void Update() {}
	}
	
	/// <summary>
	/// On entry it turns the beam on and records the current pose. Zoom events then move the gun
	/// between that pose and the pretrap pose.
	/// </summary>
	protected class GunBeamStateTrapping : GunBeamState {
		Transform 	managerTransform;
		
		Vector3 	originalPosition;
		Vector3 	trapPosition;
		Vector3 	targetPosition;
		
		Quaternion 	originalRotation;
		Quaternion 	trapRotation;
		Quaternion 	targetRotation;
		
		GunBeamStats stats;
		
		bool isTransitioning;
		float LowPassFilterFactor;
		float lowPassValue;
		float transitionTime;
			
		float AccelerometerUpdateInterval = 1.0f / 30.0f; // 30 Hz
		float LowPassKernelWidthInSeconds = 0.5f;
		
		public GunBeamStateTrapping(FSM owner, GunBeamManager gunBeamManager) : base(owner, gunBeamManager) {
			managerTransform = gunBeamManager.transform;
			stats = Manager.Stats;

			originalPosition = managerTransform.localPosition;
			// The pretrap pose is copied once here as value types, so moving that transform later
			// does not change the trap target.
			trapPosition = gunBeamManager.PretrapTransform.localPosition;

			originalRotation = managerTransform.localRotation;
			trapRotation = gunBeamManager.PretrapTransform.localRotation;

			// (1/30)/0.5 ≈ 0.0667, so each filter step moves the smoothed value about 6.7% of the
			// way to the new reading.
			LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds; 
		}
		
		public override void OnEnter() {
			Manager.EnableBeam( true );
			
			// Re-captured because the constructor's copy was taken at the start rotation, before
			// the intro rotated the gun.
			originalPosition = managerTransform.localPosition;
			originalRotation = managerTransform.localRotation;
			
			BRATEVELEventManager.Instance.AddListener( ZoomInCameraPreTrap, BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP );
			BRATEVELEventManager.Instance.AddListener( ZoomOutCameraPostTrap, BRATEVELEventDefines.ZOOM_OUT_CAMERA_POSTTRAP );
			BRATEVELEventManager.Instance.AddListener( TransitionToTrap, BRATEVELEventDefines.TRANSITION_TO_TRAP );
		}
		/// <summary>
		/// Listeners added in OnEnter are detached only in Destroy, not on exit.
		/// </summary>
		public override void OnExit() {}
		
		public override void Destroy()
		{
			BRATEVELEventManager.Instance.DetachListener( TransitionToTrap, BRATEVELEventDefines.TRANSITION_TO_TRAP );
			BRATEVELEventManager.Instance.DetachListener( ZoomInCameraPreTrap, BRATEVELEventDefines.ZOOM_IN_CAMERA_PRETRAP );
			BRATEVELEventManager.Instance.DetachListener( ZoomOutCameraPostTrap, BRATEVELEventDefines.ZOOM_OUT_CAMERA_POSTTRAP );
		}
		
		public override void Update() {
			if( isTransitioning )
			{
				transitionTime += Time.deltaTime;
				
				// The parameter is elapsed time × ZoomTransitionSpeed; with the default 0.2 it
				// reaches 1.0 after 5 seconds.
				managerTransform.localPosition = MathFx.Hermite( managerTransform.localPosition, targetPosition, transitionTime * stats.ZoomTransitionSpeed );
				managerTransform.localRotation = MathFx.Hermite( managerTransform.localRotation, targetRotation, transitionTime * stats.ZoomTransitionSpeed );                                                 
			
				// Unity's Vector3 == is approximate, and rotation is not checked. A zoom event
				// arriving mid-move retargets without resetting transitionTime.
				if( managerTransform.localPosition == targetPosition ) {
					transitionTime = 0f;
					isTransitioning = false;
				}
			}
		}
		
		float LowPassFilterAccelerometer() {
			// Example: from 0 with a reading of 1.0, the value becomes about 0.0667 after one
			// call.
			lowPassValue = Mathf.Lerp(lowPassValue, InputTransformer.Instance.GetAccelerometerData().x, LowPassFilterFactor);

			return lowPassValue;
		}
		
		public bool TransitionToTrap(object transitionToTrap) {
			// Seeds the filter with the current reading, so smoothing starts there rather than
			// from 0.
			lowPassValue = InputTransformer.Instance.GetAccelerometerData().x;
			return false;
		}
		
		bool ZoomInCameraPreTrap(object obj) {
			isTransitioning = true;
			targetPosition = trapPosition;
			targetRotation = trapRotation;
			return false;
		}
		
		bool ZoomOutCameraPostTrap(object obj) {
			isTransitioning = true;
			targetPosition = originalPosition;
			targetRotation = originalRotation;
			return false;
		}
	}
	
	/// <summary>
	/// Has no behaviour; OnDestroy parks the machine here before destroying it.
	/// </summary>
	class GunBeamStateDefault : GunBeamState { 
		public GunBeamStateDefault(FSM owner, GunBeamManager gunBeamManager) : base(owner, gunBeamManager){}
		
		public override void OnEnter(){}
		public override void OnExit() {}
		public override void Update() {}
	}
}
