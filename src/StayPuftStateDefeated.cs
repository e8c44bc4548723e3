/*
 * Death state: entering plays the death sound and starts a coroutine that plays the death
 * animation and fires the post-battle transition event 1.5 seconds later. Leaving stops the death
 * sound.
 */
using UnityEngine;
using System.Collections;

public class StayPuftStateDefeated : StayPuftState
{
	private float deathDelayTransition = 1.5f; //1.5sec


    #region Initialization and Destruction
    public StayPuftStateDefeated(FSM owner, StayPuftBattleAI ghostAI) : base(owner, ghostAI)
	{

    }

    public override void OnEnter()
    {
        ghostAI.BattleAudioManager.PlayAudio(AudioManager.STAYPUFT_DIES);
        // A state that is not a MonoBehaviour cannot start coroutines itself, so it runs them on
        // the AI component.
        ghostAI.StartCoroutine(EndBattlePhase());
    }

    public override void OnExit()
    {
        ghostAI.BattleAudioManager.StopAudio(AudioManager.STAYPUFT_DIES);
    }
    #endregion

    #region Update

    public override void Update()
    {
 
    }

    #endregion

    private IEnumerator EndBattlePhase()
	{
		animManager.PlayDeathAnimation();
		yield return new WaitForSeconds(deathDelayTransition);		
		BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.TRANSITION_TO_POST_BATTLE);
	}
}
