/*
 * Drives the player's beam against the ghost: while the beam button is held or stun is on, Update
 * raycasts forward, and on a ghost-collider hit shows sparkles there, raises enter and exit events
 * once per contact and deals damage; on a miss it emits collateral sparks at the beam end point.
 * Event handlers registered in Init set the flags that Update reads. Damage comes off a
 * CommonStats reached through DifficultyManager, and reaching zero queues end-of-battle events and
 * disables the component. Hit time over active time becomes the accuracy stat.
 */
using UnityEngine;

public class LockOnManager : BRATEVELBehaviour {
	
	private bool isButtonDown = false;
	/// <summary>
	/// While stun is on, the beam fires even with the button up, shows stun sparks, raises stasis
	/// events and deals no damage.
	/// </summary>
	private bool isStasisEnabled = false;
	
	[SerializeField]
	private float ghostAttackingDamagePercentage = 0.1f;
	private float damageFactor = 1.0f;
	private float ghostAttackDamageFactor = 1.0f;
	private float ghostBodyPartDamageFactor = 1.0f;
	
	[SerializeField]
	private float protonBombDamagePercentage = 0.5f;
	
	private GameObject normalSparkleGO;
	private GameObject stunSparkleGO;
	/// <summary>
	/// Either the normal or the stun sparkle; its active state doubles as the flag that the beam is
	/// touching a ghost.
	/// </summary>
	private GameObject beamSparkleGO;
	private CollateralSparkleManager collateralManager;
	private Transform orangeEmiterTransform;
	
	private PlayerStats playerStats;
	private CommonStats healthStats;
	private AudioManager audioManager;

	private BattleResultData battleStats;
	private float timeSpentHitting = 0.0f;
	private float timeSpentTotal = 0.0f;
	
	private bool isGhostIntroPhaseEnded = false;
	
	private GameObject localGhostRoot;
	private GameObject lastColliderGO = null;
	
	/// <summary>
	/// Both intro-phase events share one handler. References are fetched after registering, so the
	/// scene objects must exist when Init is called.
	/// </summary>
	public override void Init() {
		BRATEVELEventManager.Instance.AddListener(BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.AddListener(BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP);
		BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.AddListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.AddListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
		BRATEVELEventManager.Instance.AddListener(PowerUpEnabled, BRATEVELEventDefines.POWERUP_ENABLED);
		BRATEVELEventManager.Instance.AddListener(PowerUpDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
		BRATEVELEventManager.Instance.AddListener(ProtonBombExploded, BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_END);
		BRATEVELEventManager.Instance.AddListener(PlayerDeath, BRATEVELEventDefines.PLAYER_DEATH);
		BRATEVELEventManager.Instance.AddListener(GhostDefeated, BRATEVELEventDefines.GHOST_DEFEATED);
		
		InitReferences();
	}
	
	private void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener(BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.DetachListener(BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP);
		BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.DetachListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.DetachListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
		BRATEVELEventManager.Instance.DetachListener(PowerUpEnabled, BRATEVELEventDefines.POWERUP_ENABLED);
		BRATEVELEventManager.Instance.DetachListener(PowerUpDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
		BRATEVELEventManager.Instance.DetachListener(ProtonBombExploded, BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_END);
		BRATEVELEventManager.Instance.DetachListener(PlayerDeath, BRATEVELEventDefines.PLAYER_DEATH);
		BRATEVELEventManager.Instance.DetachListener(GhostDefeated, BRATEVELEventDefines.GHOST_DEFEATED);
	}

	private void Update() {
		if (isButtonDown || isStasisEnabled) {
			timeSpentTotal += Time.deltaTime;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, transform.forward * 1000, out hit) && hit.collider.gameObject.tag == GOTagDefines.GHOST_COLLIDER_TAG) {
				GameObject colliderGameObject = hit.collider.gameObject;
				timeSpentHitting += Time.deltaTime;
				// A new collider first ends the old contact and hides the sparkle, so the enter
				// call below raises a fresh event for it.
				if (colliderGameObject != lastColliderGO) {
					BeamGhostCollisionExit();
				}
				// Enter acts only while the sparkle is hidden, so calling it every frame raises
				// its events once per contact.
				BeamGhostCollisionEnter(colliderGameObject);
				BeamGhostCollisionStay();
				BeamCollateralExit();
				beamSparkleGO.transform.position = colliderGameObject.transform.position;
				lastColliderGO = colliderGameObject;
			}
			else {
				BeamGhostCollisionExit();
				BeamCollateralEnter();
			}
		}
		else {
			BeamCollateralExit();
			BeamGhostCollisionExit();
		}
	}
	
	public void SetGhostBodyPartDamageFactor(float factor) {
		ghostBodyPartDamageFactor = factor;
	}
	
	public void GhostAttacking(bool isAttacking) {
		if (isAttacking) {
			ghostAttackDamageFactor = ghostAttackingDamagePercentage;
		}
		else {
			ghostAttackDamageFactor = 1.0f;
		}
	}
	
	protected void InitReferences() {
		localGhostRoot = GameObject.Find(GOTagDefines.LOCAL_GHOST_ROOT);
		if (!localGhostRoot) {
			localGhostRoot = GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG);
		}
		
		normalSparkleGO = GameObject.Find(GONameDefines.FX_GUN_SPARKS_NAME);
		if (!normalSparkleGO) {
			GONameDefines.LogError(GONameDefines.FX_GUN_SPARKS_NAME);
		}
		else {
			normalSparkleGO.SetActiveRecursively(true);
		}
		
		stunSparkleGO = GameObject.Find(GONameDefines.FX_STUN_SPARKS_NAME);
		if (!stunSparkleGO) {
			GONameDefines.LogError(GONameDefines.FX_STUN_SPARKS_NAME);
		}
		else {
			stunSparkleGO.SetActiveRecursively(false);
		}
		
		beamSparkleGO = normalSparkleGO;
		
		GameObject collateralSparkleGO = GameObject.Find(GONameDefines.FX_COLLATERAL_SPARKS_NAME);
		if (!collateralSparkleGO) {
			GONameDefines.LogError(GONameDefines.FX_COLLATERAL_SPARKS_NAME);
		}
		else {
			collateralSparkleGO.transform.localPosition = Vector3.zero;
			collateralManager = collateralSparkleGO.GetComponent<CollateralSparkleManager>();
		}
		
		// These lookups assume the tagged objects and DifficultyManager's CommonStats exist; a
		// missing one fails here.
		orangeEmiterTransform = GameObject.FindGameObjectWithTag(GOTagDefines.ORANGE_BEAM_END_POINT).transform;
		playerStats = PlayerStats.Instance;
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponentInChildren<AudioManager>();
		battleStats = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();
		healthStats = DifficultyManager.Instance.gameObject.GetComponent<CommonStats>();
	}
	
	/// <summary>
	/// On the first frame of contact it shows the sparkle and raises either the normal enter event
	/// with the collider or the stasis enter event without it. On a random roll it also plays one
	/// numbered ghost damage clip for the ghost's gender, after stopping the others.
	/// </summary>
	private void BeamGhostCollisionEnter(GameObject colliderGameObject) {		
		if (!beamSparkleGO.active) {
			beamSparkleGO.SetActiveRecursively(true);
			if (!isStasisEnabled) {
				BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER, colliderGameObject);
			}
			else {
				BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_ENTER);
			}
			StopAllDamageSounds();
			if (NGUITools.RandomRange(0, 3) == 0) {
				audioManager.PlayAudio(AudioManager.GHOST_DAMAGE + NGUITools.RandomRange(1, 4) + GhostManager.Instance.GhostGenderName,
					AudioManager.GHOST_DAMAGE + 1 + GhostManager.Instance.GhostGenderName);
			}
		}
	}
	
	/// <summary>
	/// Does nothing when the sparkle is already hidden, so Update can call it on every miss frame
	/// and the exit event fires once.
	/// </summary>
	private void BeamGhostCollisionExit() {
		if (beamSparkleGO.active) {
			beamSparkleGO.SetActiveRecursively(false);
			if (!isStasisEnabled) {
				BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_EXIT);
			}
			else {
				BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_EXIT);
			}
		}
	}
	
	private void BeamCollateralEnter() {
		collateralManager.transform.position = orangeEmiterTransform.position;
		if (!isStasisEnabled) {
			collateralManager.Emit(true);
		}
	}
	
	private void BeamCollateralExit() {
		collateralManager.Emit(false);
	}
	
	/// <summary>
	/// Damage is a rate per second scaled by Time.deltaTime: BeamDamage 10, double damage 2, ghost
	/// attacking 0.1, body part 1 and a 0.02 s frame give 10*2*0.1*1*0.02 = 0.04. Nothing is dealt
	/// before the intro ends or during stasis.
	/// </summary>
	protected virtual void BeamGhostCollisionStay() {
		if (isGhostIntroPhaseEnded && !isStasisEnabled) {
			float damageDone = playerStats.BeamDamage * damageFactor * ghostAttackDamageFactor * ghostBodyPartDamageFactor * Time.deltaTime;
			DealGhostDamage(damageDone);
		}
	}
	
	/// <summary>
	/// Stops damage clips 1 to 3 for the current gender so that a new one does not overlap them.
	/// </summary>
	private void StopAllDamageSounds() {
		for (int i = 1; i < 4; i++) {
			audioManager.StopAudio(AudioManager.GHOST_DAMAGE + i.ToString() + GhostManager.Instance.GhostGenderName);
		}
	}
	
	/// <summary>
	/// A normal sparkle that was showing is hidden here without an exit event. Because the stun
	/// sparkle starts hidden, the next ghost hit raises a stasis enter event.
	/// </summary>
	private void StasisEnabled() {
		isStasisEnabled = true;
		beamSparkleGO = stunSparkleGO;
		normalSparkleGO.SetActiveRecursively(false);
		collateralManager.Emit(false);
	}
	
	private void StasisDisabled() {
		isStasisEnabled = false;
		beamSparkleGO = normalSparkleGO;
		stunSparkleGO.SetActiveRecursively(false);
		// Raised every time stun ends, even if the stun beam was not on a ghost.
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.STASIS_BEAM_GHOST_TRIGGER_EXIT);
	}
	
	private void DoubleDamageEnabled() {
		damageFactor = 2;
	}
	
	private void DoubleDamageDisabled() {
		damageFactor = 1;
	}
	
	/// <summary>
	/// Used by beam ticks and proton bombs. At zero health or below it queues pre-trap when the
	/// ghost can be trapped and ghost-defeated otherwise, then battle-done. It then disables the
	/// component so Update and ProtonBombExploded deal no more damage.
	/// </summary>
	protected void DealGhostDamage(float damageDone) {
		healthStats.Health -= damageDone;
		if (healthStats.Health <= 0) {
			
			if (GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<GhostStats>().CanTrapGhost) {
				BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
			}
			else {
				BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.GHOST_DEFEATED);
			}
			
			BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BATTLE_DONE);	
			enabled = false;
		}
	}
	
	private void SetAccuracy() {
		// Whole percent of live beam time spent on a ghost, clamped to 0..100, so 3 s of hits in 4
		// s live gives 75.
		int accuracy = Mathf.Clamp((int)(((timeSpentHitting / timeSpentTotal) * 100)), 0, 100);
		battleStats.SetValueWithKey(BattleResultData.ACCURACY, accuracy.ToString());
	}
	
	private bool PowerUpEnabled(object obj) {
		// The payload is unboxed as int and read as a power-up type; any type other than stun or
		// double damage is ignored.
		PowerUpEnum.PowerUpsEnum powerUpType = (PowerUpEnum.PowerUpsEnum) (int) obj;
		if (powerUpType == PowerUpEnum.PowerUpsEnum.STUN) {
			StasisEnabled();
		}
		else if (powerUpType == PowerUpEnum.PowerUpsEnum.DOUBLE_DAMAGE) {
			DoubleDamageEnabled();
		}
		return false;
	}
	
	private bool PowerUpDisabled(object obj) {
		PowerUpEnum.PowerUpsEnum powerUpType = (PowerUpEnum.PowerUpsEnum) (int) obj;
		if (powerUpType == PowerUpEnum.PowerUpsEnum.STUN) {
			StasisDisabled();
		}
		else if (powerUpType == PowerUpEnum.PowerUpsEnum.DOUBLE_DAMAGE) {
			DoubleDamageDisabled();
		}
		return false;
	}
	
	private bool ProtonBombExploded(object obj) {
		if (enabled) {
			DealGhostDamage(healthStats.MaxHealth * protonBombDamagePercentage);
		}
		return false;
	}

	protected bool BeamButtonUp(object beamButtonUp) {
		isButtonDown = false;
		return false;
	}
	
	protected bool BeamButtonDown(object beamButtonDown) {
		isButtonDown = true;
		return false;
	}
	
	/// <summary>
	/// Records accuracy, forces the beam off, hides its effects and stops listening to battle
	/// events, so later presses and power-ups change nothing.
	/// </summary>
	protected bool TransitionToPreTrap(object transitionToPreTrap) {
		SetAccuracy();
		
		BeamButtonUp(null);
		beamSparkleGO.SetActiveRecursively(false);
		collateralManager.Emit(false);

		BRATEVELEventManager.Instance.DetachListener(BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.DetachListener(BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP);
		BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.DetachListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.DetachListener(PowerUpEnabled, BRATEVELEventDefines.POWERUP_ENABLED);
		BRATEVELEventManager.Instance.DetachListener(PowerUpDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
		BRATEVELEventManager.Instance.DetachListener(ProtonBombExploded, BRATEVELEventDefines.PROTON_BOMB_EXPLOSION_END);
		BRATEVELEventManager.Instance.DetachListener(PlayerDeath, BRATEVELEventDefines.PLAYER_DEATH);
		BRATEVELEventManager.Instance.DetachListener(GhostDefeated, BRATEVELEventDefines.GHOST_DEFEATED);
		return false;
	}
	
	private bool GhostDefeated(object nothing) {
		SetAccuracy();
		return false;
	}
	
	private bool PlayerDeath(object nothing) {
		SetAccuracy();
		return false;
	}
	
	private bool IntroPhaseEnded(object obj) {
		isGhostIntroPhaseEnded = true;
		return false;
	}
}
