/*
 * Double-damage power-up: queues POWERUP_ENABLED with DOUBLE_DAMAGE on activation, and
 * POWERUP_DISABLED with DOUBLE_DAMAGE when its timer ends.
 */
using UnityEngine;

public class PowerUp2XDamage : AbstractPowerUp {
	protected override void PowerDisabled () {
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_DISABLED, PowerUpEnum.PowerUpsEnum.DOUBLE_DAMAGE);
	}
	
	protected override void PowerEnabled () {
		BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.POWERUP_ENABLED, PowerUpEnum.PowerUpsEnum.DOUBLE_DAMAGE);
	}
}
