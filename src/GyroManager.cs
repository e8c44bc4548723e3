/*
 * Rotates this object to follow device motion every frame: with a gyroscope it eases toward
 * InputTransformer's gyroscope rotation, otherwise with an accelerometer it low-pass filters the
 * readings, accumulates yaw from sideways tilt and sets pitch from forward tilt relative to a
 * calibration reference. Start registers handlers on BRATEVELEventManager and OnDestroy detaches
 * them. The handlers reset rotation when the intro ends, stop all sensor tracking before the trap
 * phase, and recalibrate the accelerometer with a wider tilt range, raising RECALIBRATION in those
 * last two cases.
 */
using UnityEngine;

public class GyroManager : MonoBehaviour
{
    [SerializeField]
    private bool isEditorCameraAutoRotation;

    /// <summary>
    /// Degrees of yaw added per frame per unit of filtered sideways acceleration, so turning speed
    /// follows frame rate.
    /// </summary>
    private float turnSpeed = 3.0f;
    /// <summary>
    /// Degrees of pitch per unit of forward tilt away from the reference; CalibrateAccelerometer
    /// raises it to maxTiltAfterCalibration.
    /// </summary>
    private float maxTilt = 95.0f;
    private float maxTiltAfterCalibration = 150f;
    private float sensitivity = 5.0f;

    #region Accelerometer

    private Vector3 euler = Vector3.zero;
    /// <summary>
    /// Sample rate and cutoff used only to derive filterConstant in Start.
    /// </summary>
    private float filterRate = 60f;
    private float filterFreq = 5f;
    private Vector3 xyz = Vector3.zero;
    /// <summary>
    /// Used only by the adaptive filter: changes below the step count as noise and weaken the
    /// filter by the attenuation factor.
    /// </summary>
    private float ACCELEROMETER_MIN_STEP = 0.02f;
    private float ACCELEROMETER_NOISE_ATTENUATION = 3f;

    #endregion

    [SerializeField]
    private bool isEditorControllerEnabled = true;
    /// <summary>
    /// Start sets both from device support; TransitionToPreTrap clears both, after which Update
    /// changes nothing.
    /// </summary>
    private bool gyroBool;
    private bool accelBool;

    private Transform myTransform;

    #region Accelerometer

    /// <summary>
    /// Accelerometer reading treated as level, taken in Start and again on calibration; pitch is
    /// measured from its y.
    /// </summary>
    private Vector3 accelReference;

    #endregion

    private Quaternion tempRotation;
    private Vector3 tempEuler;

    /// <summary>
    /// When set, filter strength adapts to how fast the reading's magnitude changes.
    /// </summary>
    private bool adaptive;
    private float filterConstant;

    void Start()
    {
        BRATEVELEventManager.Instance.AddListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
        BRATEVELEventManager.Instance.AddListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        BRATEVELEventManager.Instance.AddListener(CalibrateAccelerometer, BRATEVELEventDefines.CALIBRATE_ACCELEROMETER);
        BRATEVELEventManager.Instance.AddListener(GhostInitMotionStarted, BRATEVELEventDefines.GHOST_INIT_MOTION_STARTED);

        myTransform = transform;

        gyroBool = SystemInfo.supportsGyroscope;
        if (gyroBool)
        {
            Input.gyro.enabled = true;
            SensorHelper.ActivateRotation();
        }

        accelBool = SystemInfo.supportsAccelerometer;
        if (accelBool)
        {
            accelReference = InputTransformer.Instance.GetAccelerometerData();

            float period = 1.0f / filterRate;
            float delta = 1.0f / filterFreq;
            // With rate 60 and cutoff 5: period 0.0167, delta 0.2, so filterConstant = 0.0167 /
            // 0.2167 ≈ 0.077.
            filterConstant = period / (period + delta);
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Input.gyro.enabled = false;
        }
        else
        {
            Input.gyro.enabled = true;
        }
    }

    void OnDestroy()
    {
        Input.gyro.enabled = false;
        BRATEVELEventManager.Instance.DetachListener(IntroPhaseEnded, BRATEVELEventDefines.INTRO_PHASE_ENDED);
        BRATEVELEventManager.Instance.DetachListener(TransitionToPreTrap, BRATEVELEventDefines.TRANSITION_TO_PRE_TRAP);
        BRATEVELEventManager.Instance.DetachListener(CalibrateAccelerometer, BRATEVELEventDefines.CALIBRATE_ACCELEROMETER);
        BRATEVELEventManager.Instance.DetachListener(GhostInitMotionStarted, BRATEVELEventDefines.GHOST_INIT_MOTION_STARTED);
    }

	void Update ()
    {
        UpdateGyroManager();
	}

    private void UpdateGyroManager()
    {
        // The gyroscope takes priority; the accelerometer path runs only on devices without one.
        if (gyroBool)
        {
            Quaternion gyroscopeData = InputTransformer.Instance.GetGyroscopeData();

            // SpringLerp eases the current rotation toward the sensor rotation, scaled by frame
            // time, instead of snapping to it.
            myTransform.localRotation = NGUIMath.SpringLerp(myTransform.localRotation, gyroscopeData, 1, Time.deltaTime);
        }
        else if (accelBool)
        {
            Vector3 accelerometerData = InputTransformer.Instance.GetAccelerometerData();

            float filter = filterConstant;
            if (adaptive)
            {
                // A magnitude change of 0.02 or less gives 0 and a filter of filterConstant / 3;
                // 0.04 or more gives 1 and the full filterConstant; 0.03 blends halfway.
                float normalizedMovementMagnitude = Mathf.Abs(xyz.magnitude - accelerometerData.magnitude) / ACCELEROMETER_MIN_STEP - 1.0f;
                normalizedMovementMagnitude = Mathf.Clamp(normalizedMovementMagnitude, 0, 1);
                filter = (1.0f - normalizedMovementMagnitude) * filterConstant / ACCELEROMETER_NOISE_ATTENUATION + normalizedMovementMagnitude * filterConstant;
            }

            // Exponential low-pass per axis: with filter 0.077, a jump from 0 to 1 reaches about
            // 0.077 on the first frame.
            xyz.x = accelerometerData.x * filter + xyz.x * (1.0f - filter);
            xyz.y = accelerometerData.y * filter + xyz.y * (1.0f - filter);
            xyz.z = accelerometerData.z * filter + xyz.z * (1.0f - filter);

            // Yaw accumulates without bound while the device is tilted sideways; pitch is
            // absolute: a y difference of 0.2 from the reference gives 19 degrees at maxTilt 95,
            // its sign chosen by which way z points.
            euler.y += xyz.x * turnSpeed;
            euler.x = (xyz.y - accelReference.y) * Mathf.Sign(-xyz.z) * maxTilt;

            Quaternion rotation = Quaternion.Euler(euler);
            // sensitivity is above 1 and Quaternion.Lerp clamps t to 1, so the rotation is set to
            // the target every frame.
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, rotation, sensitivity);
        }
    }

    private bool IntroPhaseEnded(object obj)
    {
        myTransform.rotation = Quaternion.identity;
        return false;
    }

    private bool TransitionToPreTrap(object transitionToPreTrap)
    {
        // Nothing in this class sets these back, so the view stays frozen from here on.
        gyroBool = false;
        accelBool = false;
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.RECALIBRATION);

        return false;
    }

    private bool CalibrateAccelerometer(object calibrateAccelerometer)
    {
        // The current reading becomes the new level; the wider tilt range turns the same tilt into
        // 150/95 times the pitch.
        accelReference = InputTransformer.Instance.GetAccelerometerData();

        maxTilt = maxTiltAfterCalibration;

        myTransform.rotation = Quaternion.Euler(Vector3.zero);

        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.RECALIBRATION);

        return false;
    }

    private bool GhostInitMotionStarted(object obj)
    {
        return false;
    }
}
