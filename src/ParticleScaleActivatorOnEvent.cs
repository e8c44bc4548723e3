/*
 * Sets the assigned LightningBolt's ParticleScale to activationScale on the activation event and
 * back to originalScale on the deactivation event.
 */
using UnityEngine;

public class ParticleScaleActivatorOnEvent : BaseActivatorOnEvent {
	[SerializeField]
	float originalScale = 1.0f;
	
	[SerializeField]
	float activationScale = 3.0f;
	
	[SerializeField]
	LightningBolt lighningBolt;
	
	protected override bool ActivatorListener (object obj)
	{
		lighningBolt.ParticleScale = activationScale;
		return false;
	}
	
	protected override bool DeactivatorListener (object obj)
	{
		lighningBolt.ParticleScale = originalScale;
		return false;
	}
}
