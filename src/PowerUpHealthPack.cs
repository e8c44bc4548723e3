/*
 * Health pack power-up: queues POWERUP_ENABLED with HEALTH_PACK on activation and does nothing
 * when its timer ends.
 */
using UnityEngine;

public class PowerUpHealthPack : AbstractPowerUp {
	protected override void PowerDisabled () {
	}
	
	protected override void PowerEnabled () {
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_ENABLED, PowerUpEnum.PowerUpsEnum.HEALTH_PACK);
	}
}
