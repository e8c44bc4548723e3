/*
 * Base for beam-driven camera noise. Start caches the required ControlPointNoise and subscribes to
 * the beam button down and up events. These go through private handlers to overridable methods,
 * which by default just enable or disable the noise. Subclasses that override Start or OnDestroy
 * call the base version so the subscriptions stay paired.
 */
using UnityEngine;

/// <summary>
/// Controls the Noise Settings. Attach to an AR camera
/// </summary>
[RequireComponent(typeof(ControlPointNoise))]
public class NoiseController : MonoBehaviour {
	
	private ControlPointNoise noise;
	
	protected ControlPointNoise Noise {
		get { return noise; }
	}
	
	protected virtual void Start () {
		noise = gameObject.GetComponent<ControlPointNoise>();
		BRATEVELEventManager.Instance.AddListener(BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.AddListener(BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP);
	}
	
	protected virtual void OnDestroy(){
		BRATEVELEventManager.Instance.DetachListener(BeamButtonDown, BRATEVELEventDefines.BEAM_BUTTON_DOWN);
		BRATEVELEventManager.Instance.DetachListener(BeamButtonUp, BRATEVELEventDefines.BEAM_BUTTON_UP);
	}
	
	protected virtual void BeamButtonDownInternal() {
		noise.enabled = true;
	}
	
	protected virtual void BeamButtonUpInternal() {
		noise.enabled = false;
	}
	
	private bool BeamButtonDown(object obj) {
		BeamButtonDownInternal();
		return false;
	}

	private bool BeamButtonUp(object obj) {
		BeamButtonUpInternal();
		return false;
	}
}
