/*
 * Sways the camera around its start position while the component is enabled. Event listeners turn
 * the sway off, snapping the camera back, when either intro-ended event or the trap transition
 * fires. The pre-trap transition turns the sway back on. Listeners are added in Start and removed
 * in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Handles noisy camera during intro animation
/// </summary>
public class GhostIntroNoiseController : MonoBehaviour
{
	private Vector3 initPos;
	private Vector3 maxPos = new Vector3(6.0f, 6.0f, 3.0f);
	private Vector3 velocity = new Vector3(3.5f, 4f, 3f);
	
	protected virtual void Start()
	{
		initPos = transform.position;
		BRATEVELEventManager.Instance.AddListener(DisableNoise, BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.AddListener(DisableNoise, BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
		BRATEVELEventManager.Instance.AddListener(EnableNoise, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.AddListener(DisableNoise, BRATEVELEventDefines.TRANSITION_TO_TRAP);
	}
	
	protected virtual void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(DisableNoise, BRATEVELEventDefines.INTRO_PHASE_ENDED);
		BRATEVELEventManager.Instance.DetachListener(DisableNoise, BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
		BRATEVELEventManager.Instance.DetachListener(EnableNoise, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		BRATEVELEventManager.Instance.DetachListener(DisableNoise, BRATEVELEventDefines.TRANSITION_TO_TRAP);
	}
	
	private void LateUpdate()
	{
		// Each axis oscillates on its own. x swings ±6 at 3.5 rad/s, y ±6 at 4 rad/s, and z ±3 at
		// 3 rad/s. Because the phase comes from Time.time, re-enabling resumes mid-cycle rather
		// than from the start.
		transform.position = new Vector3(
							initPos.x + maxPos.x * Mathf.Cos(velocity.x * Time.time),
							initPos.y + maxPos.y * Mathf.Sin(velocity.y * Time.time),
							initPos.z + maxPos.z * Mathf.Cos(velocity.z * Time.time));
	}
	
	private bool DisableNoise(object obj) {
		transform.position = initPos;
		enabled = false;
		return false;
	}
	
	private bool EnableNoise(object obj) {
		enabled = true;
		return false;
	}
}
