/*
 * Base class for a tappable power-up button. On start it finds the two audio managers and the
 * player stats by tag, then dims its sprite unless the player holds a power-up with powerupName.
 * When a press is released, it consumes one power-up from the player stats, marks itself active,
 * calls the subclass's PowerEnabled and dims the sprite. While active, Update counts up and calls
 * PowerDisabled each time activationTime has passed.
 */
using UnityEngine;

public abstract class AbstractPowerUp : MonoBehaviour {

	[SerializeField]
	private string powerupName = "Health";
	[SerializeField]
	private UISprite powerupSprite;
	[SerializeField]
	protected float activationTime = 2.0f;

	private float enabledOpacity = 1.0f;
	private float disabledOpacity = 0.4f;
	private Collider boxCollider;

	protected float timer;
	protected bool isActivated;
	private PlayerStats playerStats; 
	
	protected AudioManager audioManager;
	protected AudioManager audioManagerMenu;
	
	protected abstract void PowerDisabled();
	protected abstract void PowerEnabled();

	private void Start() {
		audioManager = GameObject.FindGameObjectWithTag(GOTagDefines.BATTLE_AUDIO_MANAGER).GetComponent<AudioManager>();
		audioManagerMenu = GameObject.FindGameObjectWithTag (GOTagDefines.MENUS_AUDIO_MANAGER).GetComponent<AudioManager>();
		playerStats = GameObject.FindGameObjectWithTag(GOTagDefines.PLAYER_TAG).GetComponent<PlayerStats>();
		boxCollider = gameObject.GetComponent<Collider>();
		EnablePowerupSprite(playerStats.HasPowerup(powerupName));
	}
	private void Update() {
		if (isActivated) {
			timer += Time.deltaTime;
			if (timer >= activationTime) 
			{
				timer = 0;
				PowerDisabled();
			}
		}
	}

	private void OnPress(bool isPressed) {
		// Only the release of a press acts. A release while already active, or with none of this
		// power-up left, plays the no-powerup sound instead.
		if (isPressed == false) 
		{
			if (isActivated == false && playerStats.ConsumePowerup(powerupName)) 
			{
				 	isActivated = true;
					PowerEnabled();
					EnablePowerupSprite(false);
			}
			else 
			{
				audioManagerMenu.PlayAudio(AudioManager.NO_POWERUP);
			}

		}
	}

	private void EnablePowerupSprite(bool isEnabled) 
	{
		Color spriteColor = powerupSprite.color;
		// With the default values, alpha is 1.0 when enabled and 0.4 when disabled.
		spriteColor.a = isEnabled ? enabledOpacity : disabledOpacity;
		powerupSprite.color = spriteColor;
	}

	private bool TransitionToPreTrap(object obj) 
	{
		boxCollider.enabled = false;
		return false;
	}
}
