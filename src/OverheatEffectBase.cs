/*
 * Base for overheat visuals. Start finds the first BeamButtonClick under the battle UI for
 * subclasses to read and subscribes to the pre-trap event, which calls the subclass hook.
 * OnDestroy removes that subscription.
 */
using UnityEngine;

public abstract class OverheatEffectBase : MonoBehaviour {
	private BeamButtonClick overheatController;

	protected BeamButtonClick OverheatController
	{
		get { return overheatController; }
	}

	protected virtual void Start()
	{
		overheatController = GameObject.Find(GONameDefines.BATTLE_UI_NAME).GetComponentsInChildren<BeamButtonClick>(true)[0];
		BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}

	protected virtual void OnDestroy()
	{
		BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
	}

	private bool TransitionToPreTrap(object obj)
	{
		TransitionToPreTrapInternal();
		return false;
	}

	protected abstract void TransitionToPreTrapInternal();
}
