/*
 * Main battle state: it owns a nested state machine whose substates idle, attack, react to a
 * blocked attack or taunt after a landed one, and it forwards its Update to that machine. Entering
 * starts the nested machine in idle, and leaving parks it in an empty default state. A
 * ghost-defeated event moves the outer machine to the defeated state. Each substate shown sets the
 * lock-on body-part damage factor every frame from its own difficulty stats.
 */
using UnityEngine;
using System.Collections;

public class StayPuftStateMain : StayPuftState
{
    #region Private Members

    /// <summary>
    /// This is the nested machine; the substates' ownerFSM is this one, not the outer machine this
    /// state sits in.
    /// </summary>
    private FSM fsm;

    #endregion

    #region Initialization and Destruction
    public StayPuftStateMain(FSM owner, StayPuftBattleAI ghostAI)
        : base(owner, ghostAI)
    {
        // Constructing the nested machine builds every substate. The listener added here is
        // removed only in Destroy.
        fsm = new StayPuftStateMainFSM(ghostAI);
        BRATEVELEventManager.Instance.AddListener(StayPuftDefeated, BRATEVELEventDefines.GHOST_DEFEATED);
    }

    public override void OnEnter()
    {
        DebugLog("StayPuftStateMain OnEnter");
        fsm.ChangeState(typeof(StayPuftStateMainIdle));
    }

    public override void OnExit()
    {
        DebugLog("StayPuftStateMain OnExit");
        // Switching to the do-nothing default runs the active substate's OnExit, which stops its
        // sounds. It also makes the CurrentState checks in pending substate coroutines fail.
        fsm.ChangeState(typeof(StayPuftStateMainDefault));
    }

    public override void Destroy()
    {
        BRATEVELEventManager.Instance.DetachListener(StayPuftDefeated, BRATEVELEventDefines.GHOST_DEFEATED);
    }
    #endregion

    #region Update

    public override void Update()
    {
        fsm.Update();
    }

    #endregion

    private bool StayPuftDefeated(object obj)
    {
        if (this != null)
        {
            ownerFSM.ChangeState(typeof(StayPuftStateDefeated));
        }
        return false;
    }


    #region Sub-states Implementation

    #region Default

    /// <summary>
    /// Empty placeholder substate used to park the nested machine while the main state is inactive.
    /// </summary>
    class StayPuftStateMainDefault : StayPuftState
    {
        #region Initialization and Destruction
        public StayPuftStateMainDefault(FSM owner, StayPuftBattleAI ghostAI)
            : base(owner, ghostAI)
        {        
        }

        public override void OnEnter()
        {
            DebugLog("StayPuftStateMainDefault OnEnter");        
        }

        public override void OnExit()
        {
            DebugLog("StayPuftStateMainDefault OnExit");
        }
        #endregion

        #region Update

        public override void Update()
        {
        }

        #endregion
    }

    #endregion

    #region FSM

    /// <summary>
    /// Each substate is added through its base constructor's AddState call, so listing a state here
    /// is what puts it in this machine.
    /// </summary>
    private class StayPuftStateMainFSM : FSM
    {
        public StayPuftStateMainFSM(StayPuftBattleAI ghostAI)
        {
            // Keep ctor for IStates here with correct initialization (null for active states at start)
            // The notion of this ctor is to just initialize the IStates.
            new StayPuftStateMainIdle(this, ghostAI);
            new StayPuftStateMainAttacking(this, ghostAI);
            new StayPuftStateMainHitReacting(this, ghostAI);
            new StayPuftStateMainTauntReacting(this, ghostAI);
            new StayPuftStateMainDefault(this, ghostAI);
        }
    }

    #endregion

    #region Idle

    /// <summary>
    /// Idle substate: picks an idle animation from damage and health, and rolls for an attack each
    /// time the attack timer reaches the configured frequency.
    /// </summary>
    class StayPuftStateMainIdle : StayPuftMainSubstateBase
    {
        #region Private Members

        private float attackPlayerTimer;
        private DifficultyStats.IdleStateStatsStayPuft idleStats;
        private float delayBeforeSound;
        private CommonStats healthStats;

        #endregion

        #region Initialization and Destruction
        public StayPuftStateMainIdle(FSM owner, StayPuftBattleAI ghostAI)
            : base(owner, ghostAI)
        {
            idleStats = difficultyStats.IdleStatsStayPuft;
            // Health is read from the CommonStats on the difficulty manager's object and compared
            // in Update with the difficulty's MaxHealth.
            healthStats = DifficultyManager.Instance.gameObject.GetComponent<CommonStats>();
        }

        public override void OnEnter()
        {
            // One sound roll is scheduled for each entry into idle.
            ghostAI.StartCoroutine(DeterminePlaySound());
            DebugLog("StayPuftStateMainIdle OnEnter");
        }

        public override void OnExit()
        {
            ghostAI.BattleAudioManager.StopAudio(AudioManager.STAYPUFT_IDLE_1);
            ghostAI.BattleAudioManager.StopAudio(AudioManager.STAYPUFT_IDLE_2);
            DebugLog("StayPuftStateMainIdle OnExit");
        }
        #endregion

        #region Update

        public override void Update()
        {
            SetDamageFactor();

            // Receiving damage takes priority. Otherwise, health at or above a quarter of
            // MaxHealth keeps the normal idle: with MaxHealth 1000, health 250 plays the normal
            // idle and 249 plays the sad one.
            if (ghostAI.IsReceivingDamage)
            {
                animManager.PlayAngryIdleAnim();
            }
            else if (healthStats.Health >= difficultyStats.MaxHealth * .25f)
            {
                animManager.PlayIdle();
            }
            else
            {
                animManager.PlayIdleSadAnim();
            }
            // Runs after the animation choice, so a switch to attacking can happen on the same
            // frame.
            DetermineAttack();
        }

        #endregion

        protected override void SetDamageFactor()
        {
            // The high-damage area is checked first, so it wins if both tests pass; outside both
            // areas the factor is 1.
            if (ghostAI.IsHighDamageArea())
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(idleStats.HighDamageAreaFactor);
            }
            else if (ghostAI.IsLowDamageArea())
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(idleStats.LowDamageAreaFactor);
            }
            else
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(1.0f);
            }
        }

        private IEnumerator DeterminePlaySound()
        {  
            yield return new WaitForSeconds(delayBeforeSound);

        
            // The wait can outlast the idle state, so the sound plays only if idle is still
            // current.
            if (ownerFSM.CurrentState == this)
            {
                // The idle sound is skipped while the portal-open or damage sound is playing, and
                // a second roll picks between the two idle clips.
                if ((NGUITools.RandomRange(0, 1) == 0) && (!ghostAI.BattleAudioManager.IsPlaying(AudioManager.PORTAL_OPEN)) &&
                        (!ghostAI.BattleAudioManager.IsPlaying(AudioManager.GHOST_DAMAGE_1_SP)))
                {
                    ghostAI.BattleAudioManager.PlayAudio((NGUITools.RandomRange(0, 1)) == 0 ? AudioManager.STAYPUFT_IDLE_1 : AudioManager.STAYPUFT_IDLE_2);
                }
            }                    
        }
        
        private bool DetermineAttack()
        {
            // The timer is not reset on entry, so time spent in earlier idle visits counts toward
            // the next check.
            attackPlayerTimer += Time.deltaTime;
            if (attackPlayerTimer >= idleStats.AttackFrequencyInSeconds)
            {
                int chance = 1;

                // AttackChance is read as a percentage. Between 0 and 100 exclusive, a roll from 1
                // to 100 attacks when it is at or below AttackChance, e.g. 30 attacks on rolls up
                // to 30. At 100 or more, chance becomes AttackChance itself and the test passes.
                // At 0 or less, chance stays 1 and the test fails.
                if (idleStats.AttackChance > 0.0f && idleStats.AttackChance < 100.0f)
                    chance = NGUITools.RandomRange(1, 100);
                else if (idleStats.AttackChance >= 100.0f)
                    chance = (int)idleStats.AttackChance;

                // The timer resets whether or not the attack happens, so the next roll waits a
                // full frequency period.
                attackPlayerTimer = 0.0f;
                if (chance <= idleStats.AttackChance)
                {
                 ownerFSM.ChangeState(typeof(StayPuftStateMainAttacking));
                 return true;
                }
            }
            return false;
        }

    }

    #endregion

    #region Attacking

    /// <summary>
    /// Attacking substate: picks a side, schedules the hit after the attack animation's returned
    /// delay, and lets the player block by holding the beam on the matching arm.
    /// </summary>
    class StayPuftStateMainAttacking : StayPuftMainSubstateBase
    {
        #region Private Memebers

        private DifficultyStats.AttackingStateStatsStayPuft attackingStats;
        private float beamHoldOnAttackArmTime;
        private bool playerDamageDone;
        private ARCameraNoiseController cameraNoiseController;


        #endregion

        #region Initialization and Destruction
        public StayPuftStateMainAttacking(FSM owner, StayPuftBattleAI ghostAI)
            : base(owner, ghostAI)
        {
            attackingStats = difficultyStats.AttackingStatsStayPuft;
            GameObject arCamera = GameObject.FindGameObjectWithTag(GOTagDefines.AR_CAMERA);
            // The AR camera's noise controller is found once, at construction.
            cameraNoiseController = arCamera.GetComponentInChildren<ARCameraNoiseController>();
        }

        public override void OnEnter()
        {
            DebugLog("StayPuftStateMainAttacking OnEnter");
            // Both are reset for every attack because the state object is reused across entries.
            beamHoldOnAttackArmTime = 0.0f;
            playerDamageDone = false;
            StartNewAttack();
        }

        public override void OnExit()
        {
            ghostAI.BattleAudioManager.StopAudio(AudioManager.STAYPUFT_ATTACK);
            DebugLog("StayPuftStateMainAttacking OnExit");
        }
        #endregion

        #region Update

        public override void Update()
        {
            SetDamageFactor();
        }

        #endregion

        protected override void SetDamageFactor()
        {
            if (LockOnManagerRef != null)
            {
                if (ghostAI.IsHighDamageArea())
                {
                    LockOnManagerRef.SetGhostBodyPartDamageFactor(attackingStats.HighDamageAreaFactor);
                }
                else if (ghostAI.IsLowDamageArea())
                {
                    LockOnManagerRef.SetGhostBodyPartDamageFactor(attackingStats.LowDamageAreaFactor);
                    // Block time builds only while the beam is both in a low-damage area and on
                    // the attacking arm.
                    DetermineAttackBlock();
                }
                else
                {
                    LockOnManagerRef.SetGhostBodyPartDamageFactor(1.0f);
                }
            }
        }

        private void StartNewAttack()
        {
            // The roll is cast straight to the enum, so the enum's numeric values decide which
            // sides can come up.
            int attackDirection = NGUITools.RandomRange(0, 1);
            ghostAI.CurrentAttackDirection = (AttackDirectionStayPuftEnum)attackDirection;

            if (ghostAI.CurrentAttackDirection == AttackDirectionStayPuftEnum.Left)
            {
                // The attack animation call returns the delay before damage is dealt.
                ghostAI.StartCoroutine(DamagePlayer(animManager.PlayLeftAttack()));
            }
            else if (ghostAI.CurrentAttackDirection == AttackDirectionStayPuftEnum.Right)
            {
                ghostAI.StartCoroutine(DamagePlayer(animManager.PlayRightAttack()));
            }
        }

        /// <summary>
        /// Order: attack sound and wait. If still attacking: queue idle, mark the damage done, turn
        /// on camera and ghost noise, vibrate if enabled, and queue the damage event with
        /// AttackDamage. Then wait one second, turn the noise off and taunt.
        /// </summary>
        private IEnumerator DamagePlayer(float delayOfDamangeDealt)
        {
            ghostAI.BattleAudioManager.PlayAudio(AudioManager.STAYPUFT_ATTACK);
            yield return new WaitForSeconds(delayOfDamangeDealt);
            // A block moves the state to hit reacting during the wait, so this check cancels the
            // damage.
            if (ownerFSM.CurrentState == this)
            {
                animManager.CrossFadeQueuedIdle();
                // Stops DetermineAttackBlock from counting once the hit has landed.
                playerDamageDone = true;
                cameraNoiseController.EnableNoise(true);
                ghostAI.NoiseController.EnableNoise(true);
				if (PlayerStats.Instance.GameSettings.Get(PlayerStats.PlayerGameSettings.SettingsTypeEnum.VIBRATION)) { Handheld.Vibrate(); }
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.DAMAGE_PLAYER, attackingStats.AttackDamage);
                yield return new WaitForSeconds(1.0f);
                if (ownerFSM.CurrentState == this)
                {
                    cameraNoiseController.EnableNoise(false);
                    ghostAI.NoiseController.EnableNoise(false);
                    ownerFSM.ChangeState(typeof(StayPuftStateMainTauntReacting));
                }
            }
        }

        private void DetermineAttackBlock()
        {
            if (!playerDamageDone)
            {
                // && binds tighter than ||, so this reads (Left and on the left arm) or (Right and
                // on the right arm).
                if (((ghostAI.CurrentAttackDirection == AttackDirectionStayPuftEnum.Left)) && (ghostAI.IsLeftAttackArea()) ||
                    ((ghostAI.CurrentAttackDirection == AttackDirectionStayPuftEnum.Right)) && (ghostAI.IsRightAttackArea()))
                {
                    // The accumulated time is not cleared when the beam leaves the arm, so
                    // separate stretches add up; with DamageTimeToBlock 0.5, two 0.25 s holds
                    // block.
                    beamHoldOnAttackArmTime += Time.deltaTime;
                    if (beamHoldOnAttackArmTime >= attackingStats.DamageTimeToBlock)
                    {
                        if (ownerFSM.CurrentState == this)
                        {
                            ownerFSM.ChangeState(typeof(StayPuftStateMainHitReacting));
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region Taunt Reacting

    /// <summary>
    /// Taunt substate: laughs and plays the taunt animation, then returns to idle once the
    /// animation's returned length has passed, if it is still current.
    /// </summary>
    class StayPuftStateMainTauntReacting : StayPuftMainSubstateBase
    {
        #region Private Members

        private DifficultyStats.TauntReactStateStatsStayPuft tauntReactStats;
        #endregion

        #region Initialization and Destruction

        public StayPuftStateMainTauntReacting(FSM owner, StayPuftBattleAI ghostAI)
            : base(owner, ghostAI)
        {
            tauntReactStats = difficultyStats.TauntReactStatsStayPuft;
        }

        public override void OnEnter()
        {
            ghostAI.BattleAudioManager.PlayAudio(AudioManager.GHOST_LAUGH_1_SP);
            DebugLog("StayPuftStateMainTauntReacting OnEnter");
            ghostAI.StartCoroutine(PlayTauntAnimationAndReturnToIdle());
        }

        public override void OnExit()
        {
            ghostAI.BattleAudioManager.StopAudio(AudioManager.GHOST_LAUGH_1_SP);
            DebugLog("StayPuftStateMainTauntReacting OnExit");
        }
        #endregion

        #region Update
        
        public override void Update()
        {
            SetDamageFactor();
        }

        #endregion

        protected override void SetDamageFactor()
        {
            if (ghostAI.IsHighDamageArea())
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(tauntReactStats.HighDamageAreaFactor);
            }
            else if (ghostAI.IsLowDamageArea())
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(tauntReactStats.LowDamageAreaFactor);
            }
            else
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(1.0f);
            }
        }        

        private IEnumerator PlayTauntAnimationAndReturnToIdle()
        {
            yield return new WaitForSeconds(animManager.PlayTauntAnim());
            // Skips the switch if another state took over during the wait.
            if (ownerFSM.CurrentState == this)
            {
                ownerFSM.ChangeState(typeof(StayPuftStateMainIdle));
            }
        }
    }

    #endregion

    #region Hit Reacting

    /// <summary>
    /// Hit-react substate: plays the side-matched reaction with idle queued behind it, then returns
    /// to idle after RecoveryTime.
    /// </summary>
    class StayPuftStateMainHitReacting : StayPuftMainSubstateBase
    {

        #region Private Members
        private float recoveryTimer;
        private DifficultyStats.HitReactStateStatsStayPuft hitReactStats;
        #endregion

        #region Initialization and Destruction

        public StayPuftStateMainHitReacting(FSM owner, StayPuftBattleAI ghostAI)
            : base(owner, ghostAI)
        {
            hitReactStats = difficultyStats.HitReactStatsStayPuft;
        }

        public override void OnEnter()
        {
            ghostAI.BattleAudioManager.PlayAudio(AudioManager.STAYPUFT_LOW_HIT);
            DebugLog("StayPuftStateMainHitReacting OnEnter");
            recoveryTimer = 0;
            
            // Any direction other than Left plays the right reaction.
            if (ghostAI.CurrentAttackDirection == AttackDirectionStayPuftEnum.Left)
            {
                animManager.PlayLeftReaction();
            }
            else
            {
                animManager.PlayRightReaction();
            }
            animManager.CrossFadeQueuedIdle();
        }

        public override void OnExit()
        {
            ghostAI.BattleAudioManager.StopAudio(AudioManager.STAYPUFT_LOW_HIT);
            DebugLog("StayPuftStateMainHitReacting OnExit");
        }
        #endregion

        #region Update

        public override void Update()
        {
            SetDamageFactor();
            // recoveryTimer is zeroed in OnEnter, so each block gets the full RecoveryTime.
            recoveryTimer += Time.deltaTime;
            if (recoveryTimer >= hitReactStats.RecoveryTime)
            {
                ownerFSM.ChangeState(typeof(StayPuftStateMainIdle));
            }
        }

        #endregion
        protected override void SetDamageFactor()
        {
            if (ghostAI.IsHighDamageArea())
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(hitReactStats.HighDamageAreaFactor);
            }
            else if (ghostAI.IsLowDamageArea())
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(hitReactStats.LowDamageAreaFactor);
            }
            else
            {
                LockOnManagerRef.SetGhostBodyPartDamageFactor(1.0f);
            }
        }
    }

    #endregion

    #endregion
}
