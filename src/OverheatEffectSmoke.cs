/*
 * Scales smoke emission with the beam's normalized overheat time while emission is on, and
 * deactivates this object at pre-trap.
 */
using UnityEngine;

public class OverheatEffectSmoke : OverheatEffectBase
{
	[SerializeField]
	private ParticleSystem smokeSystem;

	[SerializeField]
	private float maxEmission = 30;

	protected override void TransitionToPreTrapInternal() {
		gameObject.SetActiveRecursively(false);
	}

	private void Update() {
		if (smokeSystem.enableEmission == true) {
			// With maxEmission 30, a normalized time of 0.5 gives a rate of 15. The cast drops any
			// fraction.
			smokeSystem.emissionRate = (int)(maxEmission * OverheatController.OverheatTimeNormalized);
		}
	}
}
