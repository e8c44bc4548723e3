/*
 * Shows the inactive trap bar and glow at start and swaps to the active bar when the pre-trap
 * transition event fires; the handler returns false so later listeners on that event still run.
 */
using UnityEngine;

public class TrapBarActivator : MonoBehaviour
{
	[SerializeField] private GameObject trapBarInActive;
	[SerializeField] private GameObject trapBarActive;
	[SerializeField] private GameObject glowBar;
	
	private Color endTrapColor;

	private void Start() {
		BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
		endTrapColor = trapBarActive.GetComponentInChildren<UISlicedSprite>().color;
		endTrapColor.a = 1.0f;
		ToggleTrapSprite(true);
	}
	
	/// <summary>
	/// The manager outlives this object and holds a delegate to it, so without detaching, a later
	/// event would call into a destroyed component.
	/// </summary>
	private void OnDestroy() {
		BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}
	
	private void ToggleTrapSprite(bool isInactiveEnabled) {
		trapBarInActive.SetActiveRecursively(isInactiveEnabled);
		glowBar.SetActiveRecursively(isInactiveEnabled);
		trapBarActive.SetActiveRecursively(!isInactiveEnabled);
	}
	
	private bool TransitionToPreTrap(object obj) {
		ToggleTrapSprite(false);
			
		return false;
	}
}
