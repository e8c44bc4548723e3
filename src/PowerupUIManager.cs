/*
 * Fades the unlocked powerup icons out when play moves to the pre-trap phase, and back in after
 * the intro phase ends. Only objects whose name PurchasableManager reports as unlocked are
 * touched; locked ones keep their state. Fade-out tweens each icon to clear, waits the tween's
 * length, switches the icons off and then queues the event that enables the trap buttons. Fade-in
 * waits an initial delay, switches the icons on and tweens them in.
 */
using UnityEngine;
using System.Collections;

public class PowerupUIManager : MonoBehaviour
{
	[SerializeField]
    private GameObject[] activePowerupGOArray = null;
	[SerializeField]
	private float fadeOutDuration = 0.3f;		
	[SerializeField]
	private float fadeInDuration = 0.5f;
	[SerializeField]
	private float fadeInInitialDelay = 1.5f;
	
	private Color halfTransparent = new Color(1,1,1,0.5f);

	private void Start ()
	{
		BRATEVELEventManager.Instance.AddListener (TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.AddListener (IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
    }
    
    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener (TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        BRATEVELEventManager.Instance.DetachListener (IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
    }

    private bool TransitionToPreTrap(object obj)
    {
        // Coroutines cannot be started on an inactive GameObject, so the event is ignored while
        // this panel is hidden.
        if(gameObject.active) {
		    StartCoroutine (CollapseAndFadeOutPowerups ());
		}
        return false;
    }
    
    private bool IntroPhaseEnded(object obj)
    {
        if(gameObject.active) {
		    StartCoroutine (FadeInPowerups());
		}
		return false;
	}
	
	private IEnumerator CollapseAndFadeOutPowerups()
	{
        foreach(GameObject go in activePowerupGOArray) {		
		    if(PurchasableManager.Instance.IsPowerupUnlocked(go.name)) {
                FadeOutGO(go);
            }
        }
		
		// Waits out the fade-out tweens, which run for the same duration, before the icons are
		// switched off.
		yield return new WaitForSeconds(fadeOutDuration);

        foreach(GameObject go in activePowerupGOArray) {		
		    if(PurchasableManager.Instance.IsPowerupUnlocked(go.name)) {
                go.SetActiveRecursively(false);
            }
        }
        
		// Queued only after the icons are gone, so the trap buttons come on once the powerups no
		// longer show.
		BRATEVELEventManager.Instance.QueueEvent (BRATEVELEventDefines.ENABLE_TRAP_BUTTONS);
	}

	private IEnumerator FadeInPowerups()
	{
		yield return new WaitForSeconds (fadeInInitialDelay);

        foreach(GameObject go in activePowerupGOArray) {		
		    if(PurchasableManager.Instance.IsPowerupUnlocked(go.name)) {
                FadeInGO(go);
            }
        }

		yield return new WaitForSeconds (fadeInDuration);

        foreach(GameObject go in activePowerupGOArray) {
		    if(PurchasableManager.Instance.IsPowerupUnlocked(go.name)) {
                go.SetActiveRecursively(true);
            }
		}
	}
	
	private void FadeOutGO(GameObject go)
	{
		TweenColor tweenColor = TweenColor.Begin(go,fadeOutDuration,Color.clear);
		tweenColor.method = UITweener.Method.Linear;
	}
	
	private void FadeInGO(GameObject go)
	{
		// Activated before tweening so the icon is visible while it fades in.
		go.SetActiveRecursively(true);
		
		Color toColor = Color.white;
        // Owned powerups fade to full white; unlocked ones the player does not hold stop at alpha
        // 0.5.
        if(!PlayerStats.Instance.HasPowerup(go.name)) {
		    toColor = halfTransparent;
		}
		TweenColor tweenColor = TweenColor.Begin(go,fadeInDuration, toColor);
	
		// Starting from clear makes every fade-in begin fully invisible, whatever color the icon
		// was left at.
		tweenColor.from = Color.clear;
		tweenColor.method = UITweener.Method.Linear;	
	}
}
