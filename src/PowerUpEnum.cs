/*
 * Holds power-up event names and the power-up identifiers sent with power-up events.
 */
using UnityEngine;

public class PowerUpEnum {
	public static string[] POWERUP_EVENT_NAMES = new string[]{"powerupHealthUsed", "powerupDamageUsed", "powerupStunUsed", "powerupBombUsed"};
	
	public enum PowerUpsEnum {
		HEALTH_PACK,
		STUN,
		BOMB,
		DOUBLE_DAMAGE,
		SIZE
	};
}
