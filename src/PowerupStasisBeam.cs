/*
 * Stun power-up: starts the stun beam sound and queues POWERUP_ENABLED with STUN on activation.
 * When its timer ends, it stops the sound and queues POWERUP_DISABLED with STUN.
 */
using UnityEngine;

public class PowerupStasisBeam : AbstractPowerUp {
	protected override void PowerDisabled () {
		audioManager.StopAudio(AudioManager.STUN_BEAM);
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_DISABLED, PowerUpEnum.PowerUpsEnum.STUN);
	}
	
	protected override void PowerEnabled () {
		audioManager.PlayAudio(AudioManager.STUN_BEAM);
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_ENABLED, PowerUpEnum.PowerUpsEnum.STUN);
	}
}
