/*
 * Adds positive currency changes to progress and ignores decreases. The total is clamped to
 * MaxProgress before completion is checked.
 */
using UnityEngine;

public class EarnNPettyCashMission : Mission
{
    public override void Setup()
    {
        BRATEVELEventManager.Instance.AddListener(CurrencyChanged, BRATEVELEventDefines.CURRENCY_CHANGED);
    }

    public override void Cleanup()
    {
        BRATEVELEventManager.Instance.DetachListener(CurrencyChanged, BRATEVELEventDefines.CURRENCY_CHANGED);
    }

    private bool CurrencyChanged(object obj)
    {
        // The event payload is unboxed as int, so a payload of any other type throws. A change of
        // -50 adds nothing.
        CurrentProgress += (int)obj > 0 ? (int)obj : 0;
        CurrentProgress = Mathf.Clamp(CurrentProgress, 0, MaxProgress);
        VerifyComplete();
        return false;
    }
}
