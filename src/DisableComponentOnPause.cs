/*
 * Disables a chosen component while the battle is paused and re-enables it on resume, driven by
 * the bool payload of BATTLE_PAUSED.
 */
using UnityEngine;

public class DisableComponentOnPause : MonoBehaviour 
{
    [SerializeField]
    private Behaviour componentToDisable;

    private void Start()
    {
        BRATEVELEventManager.Instance.AddListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);
    }
    
    private void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(BattlePaused, BRATEVELEventDefines.BATTLE_PAUSED);
    }

    private bool BattlePaused(object isPausedObj)
    {
        // The payload must be a boxed bool, or the cast throws.
        bool isPaused = (bool) isPausedObj;
        if (isPaused)
        {
            componentToDisable.enabled = false;
        }
        else
        {
            componentToDisable.enabled = true;
        }
        return false;
    }
}
