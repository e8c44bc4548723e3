/*
 * Turns the assigned particle system's emission on or off with the base follower's window, writing
 * only on a change. parentGO must be set in the inspector.
 */
using UnityEngine;

public class ParticleEmitterAnimationFollower : BaseAnimationFollower {
	
	[SerializeField]
	ParticleSystem myParticleSystem;
	
	protected override void EnableComponent() {
		if( !myParticleSystem.enableEmission ) {
			myParticleSystem.enableEmission = true;
		}
	}
	
	protected override void DisableComponent() {
		if( myParticleSystem.enableEmission ) {
			myParticleSystem.enableEmission = false;
		}
	}
}
