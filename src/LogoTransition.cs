/*
 * When ghost trap motion starts and this component is enabled, tweens this object's color to
 * transparent white over logoFadeOutDelay seconds.
 */
using UnityEngine;

public class LogoTransition : MonoBehaviour {
	
	[SerializeField]
	private float logoFadeOutDelay = .5f;
	
	private Color transparent = new Color(1f,1f,1f,0f);
	
	void Start () {
		BRATEVELEventManager.Instance.AddListener(TrapPhaseStarted, BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
	}
	
	private void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener(TrapPhaseStarted, BRATEVELEventDefines.GHOST_TRAP_MOTION_STARTED);
	}
	
	private bool TrapPhaseStarted(object obj) {
		if (enabled) {
			TweenColor.Begin(gameObject, logoFadeOutDelay, transparent);
		}
		return false;
	}
}
