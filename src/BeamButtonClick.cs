/*
 * Drives the beam fire button and its overheat meter. While the button is held, heat rises at the
 * player's generation rate up to the limit. Reaching the limit records the overheat in the battle
 * result data, plays a sound, forces a button-up event and starts a recovery coroutine that clears
 * the heat after a delay. While released, heat cools at the regen rate. An active stun power-up
 * suspends all heating and disables the button, and a warning effect shows once the remaining time
 * drops below a threshold. Pressing is reported to the rest of the battle through queued button
 * events, and other components switch the button on and off through events.
 */
using UnityEngine;
using System.Collections;

public class BeamButtonClick : MonoBehaviour
{
    [SerializeField]
    private UISprite fireButton;

    [SerializeField]
    private UISprite reticleSprite;

    [SerializeField]
    private GameObject overheatEffectParent;

    [SerializeField]
    private GameObject overheatSign;

    /// <summary>
    /// Set by Update when the limit is reached and cleared by OverheatGun or by either STUN
    /// power-up event; while set, OnPress ignores input.
    /// </summary>
    private bool isOverheated;
    private bool isButtonDown;
    /// <summary>
    /// Accumulated heat in the same units as OverHeatLimit, kept between 0 and the limit by the
    /// clamps in Update.
    /// </summary>
    private float overheatTime;

    private PlayerStats playerStats;
    private BattleResultData battleResultData;

    private AudioManager audioManger;

    /// <summary>
    /// Last state passed to EnableFireButton, used to skip repeated calls with the same value every
    /// frame.
    /// </summary>
    private bool isFireButtonEnabled;

    /// <summary>
    /// True only between the STUN power-up enabled and disabled events.
    /// </summary>
    private bool isStunBeamEnabled;
    [SerializeField]
    private float overheatEffectActivationTime = 1; // -- activation effect time in seconds
    [SerializeField]
    private float fadeTime = 0.3f; // -- fade effect time in seconds
    [SerializeField]
    private float scaleBackToNormalDelay = 0.3f; // -- after mini-pop effect duration
    [SerializeField]
    private float longPressDelay = 1.2f; // -- time from long press
    /// <summary>
    /// White with zero alpha, so fading to it hides a sprite without changing its tint.
    /// </summary>
    private Color transparent = new Color(1, 1, 1, 0);
    private Vector3 originalThumbScale = Vector3.one;
    [SerializeField]
    private float endThumbScaleFactor = 1.2f; // -- scale factor for the mini-pop buildup

    public float OverheatTimeNormalized
    {
        // Fraction of the limit used, from 0 to 1. For example, 3 heat with a limit of 5 gives
        // 0.6.
        get { return overheatTime/playerStats.OverHeatLimit; }
    }

    public float TimeTillOverheat
    {
        get { return playerStats.OverHeatLimit - overheatTime; }
    }

    public bool IsOverheated
    {
        get { return isOverheated; }
    }

    private void Start()
    {
        // POWERUP_DISABLED is handled by both PowerUpDisabled and PowerupDisabled, so both run for
        // the same event.
        BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        
        BRATEVELEventManager.Instance.AddListener(PowerUpDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
        BRATEVELEventManager.Instance.AddListener(GunIsReady, BRATEVELEventDefines.GUN_IS_READY);
        BRATEVELEventManager.Instance.AddListener(PowerupEnabled, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.AddListener(PowerupDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
        
        playerStats = PlayerStats.Instance;
        // Both lookups need tagged objects present at Start, or GetComponent is called on null.
        audioManger = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>();
        battleResultData = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_RESULT_DATA_TAG).GetComponent<BattleResultData>();

        EnableFireButton(false);
        // Captured before any tween changes the scale, so it serves as the rest size for the pop
        // effect.
        originalThumbScale = fireButton.transform.localScale;
        // The button stays hidden until GUN_IS_READY arrives.
        gameObject.SetActiveRecursively(false);
    }

    private void Update()
    {
        // Heat only changes while not overheated and not in stun mode.
        if (!isOverheated && !isStunBeamEnabled)
        {
            EnableOverheatSign(false);
            if (isButtonDown)
            {
                // The lower bound is the current value, so heat never drops while held. For
                // example, a limit of 5, a rate of 1 per second, heat at 4.9 and a 0.2 s frame
                // give 5.1, clamped to 5, which triggers the overheat below.
                overheatTime = Mathf.Clamp(overheatTime + playerStats.OverHeatGeneration*Time.deltaTime, overheatTime, playerStats.OverHeatLimit);
                if (overheatTime >= playerStats.OverHeatLimit) // -- if we reach overheating limit we overheat
                {
                    battleResultData.SetValueWithKey(BattleResultData.DID_OVERHEAT, "true");
                    // The stored count must parse as an integer, or int.Parse throws here.
                    int overheatCount = int.Parse(battleResultData.GetValueWithKey(BattleResultData.OVERHEAT_COUNT)) + 1;                    
                    battleResultData.SetValueWithKey(BattleResultData.OVERHEAT_COUNT, overheatCount.ToString());
        
                    isOverheated = true;
                    
                    audioManger.PlayAudio(AudioManager.PROTON_PACK_OVERHEAT);

                    EnableFireButton(false);
                    // Clearing the held state and sending BEAM_BUTTON_UP stops the beam even
                    // though the finger may still be down; OnPress then ignores input until
                    // recovery.
                    isButtonDown = false;
                    BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BEAM_BUTTON_UP); // -- send button up event
                    StartCoroutine(OverheatGun());
                }
            }
            else if (!isButtonDown)
            {
                EnableFireButton(true);
                // The upper bound is the current value, so heat only falls while released and
                // stops at 0.
                overheatTime = Mathf.Clamp(overheatTime - playerStats.OverHeatRegen*Time.deltaTime, 0, overheatTime); // -- if player is not pressing the button - we cool off
            }

            // With a limit of 5 and an activation time of 1, the effect appears once heat passes
            // 4.
            if (TimeTillOverheat < overheatEffectActivationTime) // -- start effect if we are near overheat
            {
                EnableOverheatEffectParent(true);
            }
            else
            {
                EnableOverheatEffectParent(false);
            }
        }
        else
        {
            // While overheated or in stun mode, the warning effect and the button are both hidden.
            EnableOverheatEffectParent(false);
            EnableFireButton(false);
        }

        if (!isStunBeamEnabled && isOverheated) // -- marker/sign will show in all cases that we can't charge the beam but stun mode 
        {
            EnableOverheatSign(true);
        }
        
    }

    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        BRATEVELEventManager.Instance.DetachListener(PowerUpDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
        BRATEVELEventManager.Instance.DetachListener(GunIsReady, BRATEVELEventDefines.GUN_IS_READY);
        BRATEVELEventManager.Instance.DetachListener(PowerupEnabled, BRATEVELEventDefines.POWERUP_ENABLED);
        BRATEVELEventManager.Instance.DetachListener(PowerupDisabled, BRATEVELEventDefines.POWERUP_DISABLED);
    }

    /// <summary>
    /// Input during an overheat is dropped entirely, including the release.
    /// </summary>
    private void OnPress(bool isDown)
    {
        if (!isOverheated)
        {
            isButtonDown = isDown;

            if (isDown)
            {
                EnableFireButton(false);
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BEAM_BUTTON_DOWN);
            }
            else
            {
                EnableFireButton(true);
                BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BEAM_BUTTON_UP);
            }
        }
    }

    private void EnableOverheatEffectParent(bool isEnabled)
    {
        if (overheatEffectParent.active != isEnabled)
        {
            overheatEffectParent.SetActiveRecursively(isEnabled);
        }
    }

    private void EnableFireButton(bool isEnabled)
    {
        // Only a change of state restarts or fades the icons, so the per-frame calls in Update
        // cost nothing when nothing changes.
        if (isEnabled != isFireButtonEnabled) // -- if the new change is different from the last state then we are ok to continue
        {
            isFireButtonEnabled = isEnabled;
            if (isEnabled)
            {
                gameObject.SetActiveRecursively(true);
                // Started by name so that StopCoroutine with the same name can end the running
                // loop before a fresh one begins.
                StopCoroutine("FadeInIcons"); 
                StartCoroutine("FadeInIcons"); // -- stop and start the routine again
            }
            else
            {
                FadeOutIcons();
            }
        }
    }

    /// <summary>
    /// Fades the reticle in once, then repeats a pop cycle while the button stays enabled. Each
    /// cycle starts the thumb scaled up and transparent, eases it to its rest scale and full colour
    /// over fadeTime, holds for longPressDelay, then fades it out. With the defaults, one cycle
    /// lasts 0.3 + 1.2 + 0.3 = 1.8 s.
    /// </summary>
    private IEnumerator FadeInIcons()
    {
        TweenColor.Begin(reticleSprite.gameObject, fadeTime, Color.white);
        // Checked only between cycles, so after a disable the current cycle finishes while
        // FadeOutIcons runs.
        while (isFireButtonEnabled)
        {
            fireButton.transform.localScale = originalThumbScale*endThumbScaleFactor;
            fireButton.color = transparent;
            TweenColor.Begin(fireButton.gameObject, fadeTime, Color.white);
            TweenScale tweenScale = TweenScale.Begin(fireButton.gameObject, fadeTime, originalThumbScale);
            tweenScale.method = UITweener.Method.EaseOut;
            yield return new WaitForSeconds(fadeTime);
            // Re-targets the scale to the rest size over scaleBackToNormalDelay; the wait that
            // follows does not wait for it.
            TweenScale.Begin(fireButton.gameObject, scaleBackToNormalDelay, originalThumbScale);
            yield return new WaitForSeconds(longPressDelay);
            TweenColor.Begin(fireButton.gameObject, fadeTime, transparent);
            yield return new WaitForSeconds(fadeTime);
        }
    }

    private void FadeOutIcons()
    {
        TweenColor.Begin(fireButton.gameObject, fadeTime, transparent);
        TweenColor.Begin(reticleSprite.gameObject, fadeTime, transparent);
    }
    
    
    /// <summary>
    /// WaitForSeconds uses scaled time, so a timeScale of 0 stretches the recovery until time
    /// resumes.
    /// </summary>
    private IEnumerator OverheatGun()
    {
        // Heat is zeroed only after the recovery time, so the meter reads full for the whole
        // lockout.
        yield return new WaitForSeconds(playerStats.OverHeatRecoveryTime);
        isOverheated = false;
        overheatTime = 0;
    }

    private void EnableOverheatSign(bool isEnabled)
    {
        if(overheatSign.active != isEnabled)
        {
            overheatSign.SetActiveRecursively(isEnabled);
        }
    }

    /// <summary>
    /// Hides the beam UI and deactivates this object, which stops Update. It then sends a
    /// button-down and a trigger-enter event carrying the ghost root, and needs an object tagged as
    /// the ghost with a GhostAI component.
    /// </summary>
    private bool TransitionToPreTrap(object obj)
    {
        reticleSprite.enabled = false;
        overheatEffectParent.SetActiveRecursively(false);

        EnableOverheatSign(false);
        
        gameObject.SetActiveRecursively(false);
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BEAM_BUTTON_DOWN);
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.NORMAL_BEAM_GHOST_TRIGGER_ENTER, GameObject.FindGameObjectWithTag(GOTagDefines.GHOST_TAG).GetComponent<GhostAI>().LocalGhostRoot);
      
        return false;
    }

    private bool PowerUpDisabled(object obj)
    {
        // The payload is a boxed int holding the power-up enum value.
        PowerUpEnum.PowerUpsEnum powerUpType = (PowerUpEnum.PowerUpsEnum)((int)obj);
        // When stun ends while the button is still held, this hides the button and re-sends a
        // button-down.
        if (powerUpType == PowerUpEnum.PowerUpsEnum.STUN && isButtonDown)
        {
            EnableFireButton(false);
            BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.BEAM_BUTTON_DOWN);
        }
        
        return false;
    }

    private bool GunIsReady(object obj)
    {
        // EnableFireButton only reactivates the object on a state change, so the next line
        // activates it even if the button was already marked enabled.
        EnableFireButton(true);
        gameObject.SetActiveRecursively(true);
        
        return false;
    }

    /// <summary>
    /// Starting stun clears any overheat, so Update then takes its disabled branch and heat stays
    /// at 0 for the whole power-up.
    /// </summary>
    private bool PowerupEnabled(object obj)
    {
        PowerUpEnum.PowerUpsEnum powerUpType = (PowerUpEnum.PowerUpsEnum)((int)obj);
        if (powerUpType == PowerUpEnum.PowerUpsEnum.STUN)
        {
            overheatTime = 0;
            isOverheated = false;
            EnableOverheatSign(false);
            isStunBeamEnabled = true;
        }
        
        return false;
    }

    /// <summary>
    /// Ending stun also clears the heat, so the normal beam resumes from a cold meter.
    /// </summary>
    private bool PowerupDisabled(object obj)
    {
        PowerUpEnum.PowerUpsEnum powerUpType = (PowerUpEnum.PowerUpsEnum)((int)obj);
        if (powerUpType == PowerUpEnum.PowerUpsEnum.STUN)
        {
            overheatTime = 0;
            isOverheated = false;
            EnableOverheatSign(false);
            isStunBeamEnabled = false;
        }
        
        return false;
    }
}
