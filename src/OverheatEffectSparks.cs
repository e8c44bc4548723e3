/*
 * Emits sparks only while the beam's time until overheat is at or below overheatTimeRemain, and
 * deactivates this object at pre-trap.
 */
using UnityEngine;

public class OverheatEffectSparks : OverheatEffectBase
{
	[SerializeField]
	private float overheatTimeRemain;
	[SerializeField]
	private ParticleSystem sparkSystem; 

	protected override void TransitionToPreTrapInternal() {
		gameObject.SetActiveRecursively(false);
	}

	private void Update()
	{
		if (OverheatController.TimeTillOverheat <= overheatTimeRemain)
		{
			sparkSystem.enableEmission = true;
		}
		else
		{
			sparkSystem.enableEmission = false;
		}
	}
}
