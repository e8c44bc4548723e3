/*
 * Lets a click skip the intro by firing SKIP_INTRO once. The collider is switched off on click and
 * when either intro-ended event arrives, so no skip can be sent after the intro has finished.
 */
using UnityEngine;

public class IntroSkipClick : MonoBehaviour
{
    [SerializeField] private BoxCollider boxCollider;

    void Start()
    {
        BRATEVELEventManager.Instance.AddListener(IntroEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
        // The same handler covers both the calibrated and the no-calibration ending.
        BRATEVELEventManager.Instance.AddListener(IntroEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
    }

    void OnDestroy()
    {
        BRATEVELEventManager.Instance.DetachListener(IntroEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
        BRATEVELEventManager.Instance.DetachListener(IntroEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED_NOCALIB);
    }

    void OnClick()
    {
        // Disabling the collider first means a second click cannot fire the event again.
        boxCollider.enabled = false;
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.SKIP_INTRO);
    }

    private bool IntroEnded(object obj)
    {
        boxCollider.enabled = false;
        return false;
    }
}
