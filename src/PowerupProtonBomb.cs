/*
 * Proton bomb power-up: plays the bomb sound and queues POWERUP_ENABLED with BOMB on activation.
 * It does nothing when its timer ends.
 */
using UnityEngine;

public class PowerupProtonBomb : AbstractPowerUp {
	protected override void PowerDisabled() {
	}

	protected override void PowerEnabled() {
		audioManager.PlayAudio(AudioManager.PROTON_BOMB);
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_ENABLED, PowerUpEnum.PowerUpsEnum.BOMB); 
	}
}
