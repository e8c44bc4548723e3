/*
 * Fires the accelerometer calibration event on press-down, not on release.
 */
using UnityEngine;

public class RecalibrationButton : MonoBehaviour {
    void OnPress( bool isDown )
    {
        if( isDown )
        {
            BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.CALIBRATE_ACCELEROMETER);
        }
    }
}
