/*
 * Switches emission on or off for every ParticleEmitter and ParticleSystem found among the
 * children at Start. Entries that have since been destroyed are skipped.
 */
using UnityEngine;

public class CollateralSparkleManager : MonoBehaviour {
	
	private ParticleEmitter[] emitters;
	private ParticleSystem[] systems;
	
	private void Start () {
		emitters = gameObject.GetComponentsInChildren<ParticleEmitter>();
		systems = gameObject.GetComponentsInChildren<ParticleSystem>();
	}
	
	public void Emit(bool isEnabled) {
		foreach (ParticleEmitter emitter in emitters) {
			if (emitter) {
				emitter.emit = isEnabled;
			}
		}
		foreach (ParticleSystem system in systems) {
			if (system) {
				system.enableEmission = isEnabled;
			}
		}
	}
	
}
