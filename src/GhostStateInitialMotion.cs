/*
 * Sweeps the ghost along an arc of fixed radius while the player calibrates. Each frame,
 * ChangeDestination derives a target point from how far the camera's forward direction tilts from
 * a down vector, and the ghost is lerped toward it with a factor that grows over time. The state
 * ends when the ghost is within 5 units of that point, calibration has been enabled, and the
 * calibration collider touches the ghost; the collider is then deactivated and the ghost switches
 * to free motion. Entering and leaving queue start and end events, and leaving also triggers
 * recalibration.
 */
using UnityEngine;
using System.Collections;

public class GhostStateInitialMotion : GhostState
{
    private CalibrationCollider calibrationCollider;
    Vector3 initialGhostPosition;
	Camera mainCamera;
	float elapsedTime = 0;
    private Vector3 downVector;
	private float speedFactor =  0.1f;
    private Vector3 downVectorIOS = new Vector3(0, 0, 1);
    private Vector3 downVectorAndroid = new Vector3(0, -1, 0);
    bool calibrationEnabled;
    /// <summary>
    /// OnEnter replaces this with the ghost's starting local z, which sets the arc's radius.
    /// </summary>
    float motionRadius = 80.0f;

    public GhostStateInitialMotion (FSM owner, GhostAI ghostAI) : base (owner, ghostAI)
	{	
		calibrationCollider = GameObject.FindGameObjectWithTag(GOTagDefines.CALIBRATION_COLLIDER_TAG).GetComponentInChildren<CalibrationCollider>();
		mainCamera = Camera.main;
	}

	public override void OnEnter ()
	{
        initialGhostPosition = ghostAI.transform.localPosition;
        motionRadius = initialGhostPosition.z;
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.GHOST_INIT_MOTION_STARTED);
        downVector = downVectorAndroid;
        calibrationEnabled = false;
        // Calibration counts only after the 0.5 s delay in EnableCalibration; before that,
        // reaching the target just restarts the approach.
        ghostAI.StartCoroutine(EnableCalibration());
	}

	public override void OnExit ()
	{
        BRATEVELEventManager.Instance.QueueEvent(BRATEVELEventDefines.GHOST_INIT_MOTION_ENDED);
        BRATEVELEventManager.Instance.TriggerEvent(BRATEVELEventDefines.RECALIBRATION);
	}

	public override void Update ()
	{
        animManager.PlayIdle();
        Vector3 ghostBoundaryArc = ChangeDestination();
		elapsedTime += Time.deltaTime;
		// The lerp factor grows with time, so the ghost closes on the moving target faster and
		// faster. elapsedTime is zeroed again on each pass near the target without calibration, so
		// the approach begins slowly again.
		ghostAI.transform.localPosition =  Vector3.Lerp(ghostAI.transform.localPosition, ghostBoundaryArc, elapsedTime * speedFactor);
        
        if(Vector3.Distance(ghostAI.transform.position,  ghostBoundaryArc) < 5)
		{
            // Ending requires both the elapsed delay and the calibration collider touching the
            // ghost.
            if (calibrationCollider.IsCollidingWithGhost == true && calibrationEnabled)
            {
                calibrationCollider.Deactivate();
                ghostAI.TransitionToFreeMotion();
            }
            else
            {
                elapsedTime = 0;
            }
		}

        ghostAI.LookAtCamera();
	}

    IEnumerator EnableCalibration()
    {
        yield return new WaitForSeconds(.5f);
        calibrationEnabled = true;
    }

	Vector3 ChangeDestination()
	{
		// Example: with the camera level, forward is perpendicular to downVector, so alpha is 0,
		// theta is ±π/2 and phi is 0, putting the target straight ahead. Looking along downVector
		// gives alpha 1, so theta stays 0 and phi is π/2.
		float alpha = Vector3.Dot(mainCamera.transform.forward, downVector);
        Vector3 forwardCrossDown = Vector3.Cross(mainCamera.transform.forward, downVector);
		float theta = 0;
		
		if(Mathf.Abs(alpha) < 1)
		{
			theta = Mathf.Sign(forwardCrossDown.z) * Mathf.Acos(alpha);
		}
		
		Vector3 lookDirection = mainCamera.transform.forward;
		Vector3 right = mainCamera.transform.right;
		
		float phi = Mathf.PI/2 - Mathf.Abs(theta);  //Angle from the forward direction of the camera to the point (0, y<0, 0). Adding the angle from 0 to the forward direction.

        if (phi * Mathf.Rad2Deg > 170)
        {
            phi = Mathf.PI - phi;
        }

		// forward and Cross(forward, right) are perpendicular unit vectors, so the point lies
		// motionRadius from the origin. A phi of 0 puts it along forward, and π/2 puts it along
		// the cross product.
		return motionRadius * Mathf.Cos(phi) * lookDirection + motionRadius * Mathf.Sin(phi) * Vector3.Cross(lookDirection, right);
	}
}
